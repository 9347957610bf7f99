// Stand-in for the outside library AjaxControlToolkit, written for this build on Linux.
// Each extender adds a small script that gives its target control the behaviour; Rating is a
// control of its own.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
	/// <summary>Base of the extenders: finds the target's client ID and writes the behaviour script.</summary>
	public abstract class ExtenderControlBase : Control
	{
		public string TargetControlID { get { return (string)ViewState["TargetControlID"] ?? ""; } set { ViewState["TargetControlID"] = value; } }
		public bool Enabled { get { return (bool?)ViewState["Enabled"] ?? true; } set { ViewState["Enabled"] = value; } }
		public string BehaviorID { get { return (string)ViewState["BehaviorID"] ?? ""; } set { ViewState["BehaviorID"] = value; } }

		protected T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }

		/// <summary>The client ID of a control named from this extender's naming container.</summary>
		protected string ClientIdOf(string id)
		{
			if (string.IsNullOrEmpty(id)) return "";
			Control c = NamingContainer == null ? null : NamingContainer.FindControl(id);
			// An ID that matches no control is passed on unchanged as the client ID, and the
			// script then quietly does nothing if the browser finds no such element. The toolkit
			// instead throws when TargetControlID names no control.
			return c == null ? id : c.ClientID;
		}

		protected static string Js(string s) { return HttpUtility.JavaScriptStringEncode(s ?? ""); }

		/// <summary>Script run once the page has loaded; "t" is the target element.</summary>
		protected abstract string Behaviour();

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The script goes through Page.ClientScript, so this stub needs no ScriptManager on
			// the page, unlike the toolkit, whose extenders throw when the page has none.
			if (!Enabled || Page == null) return;
			// Starts with ";": a page's startup line before it may lack its own.
			Page.ClientScript.RegisterStartupScript(GetType(), ClientID,
				";(function(){var t=document.getElementById('" + Js(ClientIdOf(TargetControlID)) + "');if(!t)return;" + Behaviour() + "})();", true);
		}
	}

	/// <summary>Asks the user to confirm before the target button acts.</summary>
	public class ConfirmButtonExtender : ExtenderControlBase
	{
		public string ConfirmText { get { return Prop("ConfirmText", ""); } set { ViewState["ConfirmText"] = value; } }
		public string OnClientCancel { get { return Prop("OnClientCancel", ""); } set { ViewState["OnClientCancel"] = value; } }

		protected override string Behaviour()
		{
			return "t.addEventListener('click',function(e){if(!confirm('" + Js(ConfirmText) + "')){e.preventDefault();e.stopImmediatePropagation();"
				+ (OnClientCancel.Length > 0 ? OnClientCancel + "();" : "") + "}},true);";
		}
	}

	[Flags]
	public enum FilterTypes { Custom = 1, Numbers = 2, UppercaseLetters = 4, LowercaseLetters = 8 }
	public enum FilterModes { ValidChars = 1, InvalidChars = 2 }

	/// <summary>Lets only the allowed characters into the target text box.</summary>
	public class FilteredTextBoxExtender : ExtenderControlBase
	{
		public FilterTypes FilterType { get { return Prop("FilterType", FilterTypes.Custom); } set { ViewState["FilterType"] = value; } }
		public FilterModes FilterMode { get { return Prop("FilterMode", FilterModes.ValidChars); } set { ViewState["FilterMode"] = value; } }
		public string ValidChars { get { return Prop("ValidChars", ""); } set { ViewState["ValidChars"] = value; } }
		public string InvalidChars { get { return Prop("InvalidChars", ""); } set { ViewState["InvalidChars"] = value; } }

		/// <summary>The characters allowed, or (in InvalidChars mode) refused.</summary>
		private string Characters
		{
			get
			{
				if (FilterMode == FilterModes.InvalidChars) return InvalidChars;
				string chars = ValidChars;
				// ValidChars joins the allowed characters whatever FilterType holds, while the
				// toolkit uses it only when FilterType includes Custom.
				if ((FilterType & FilterTypes.Numbers) != 0) chars += "0123456789";
				if ((FilterType & FilterTypes.UppercaseLetters) != 0) chars += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				if ((FilterType & FilterTypes.LowercaseLetters) != 0) chars += "abcdefghijklmnopqrstuvwxyz";
				return chars;
			}
		}

		protected override string Behaviour()
		{
			string ok = "function ok(c){return '" + Js(Characters) + "'.indexOf(c)" + (FilterMode == FilterModes.InvalidChars ? "<0" : ">=0") + ";}";
			return ok + "t.addEventListener('keypress',function(e){if(e.key&&e.key.length==1&&!e.ctrlKey&&!e.metaKey&&!ok(e.key))e.preventDefault();});"
				+ "t.addEventListener('input',function(){var v='';for(var i=0;i<t.value.length;i++)if(ok(t.value.charAt(i)))v+=t.value.charAt(i);if(v!=t.value)t.value=v;});";
		}
	}

	/// <summary>Shows a grey text in the empty target text box.</summary>
	public class TextBoxWatermarkExtender : ExtenderControlBase
	{
		public string WatermarkText { get { return Prop("WatermarkText", ""); } set { ViewState["WatermarkText"] = value; } }
		public string WatermarkCssClass { get { return Prop("WatermarkCssClass", ""); } set { ViewState["WatermarkCssClass"] = value; } }

		/// <summary>
		/// Only the placeholder attribute is set, and WatermarkCssClass is never applied, whereas
		/// the toolkit puts that class on the box while the watermark shows.
		/// </summary>
		protected override string Behaviour() { return "t.setAttribute('placeholder','" + Js(WatermarkText) + "');"; }
	}

	[Flags]
	public enum BoxCorners { None = 0, TopLeft = 1, TopRight = 2, BottomRight = 4, BottomLeft = 8, Top = 3, Right = 6, Bottom = 12, Left = 9, All = 15 }

	/// <summary>Rounds the corners of the target.</summary>
	public class RoundedCornersExtender : ExtenderControlBase
	{
		public int Radius { get { return Prop("Radius", 5); } set { ViewState["Radius"] = value; } }
		public BoxCorners Corners { get { return Prop("Corners", BoxCorners.All); } set { ViewState["Corners"] = value; } }
		public System.Drawing.Color Color { get { return Prop("Color", System.Drawing.Color.Empty); } set { ViewState["Color"] = value; } }
		public System.Drawing.Color BorderColor { get { return Prop("BorderColor", System.Drawing.Color.Empty); } set { ViewState["BorderColor"] = value; } }

		protected override string Behaviour()
		{
			Func<BoxCorners, string> r = c => (Corners & c) != 0 ? Radius + "px" : "0";
			string script = "t.style.borderRadius='" + r(BoxCorners.TopLeft) + " " + r(BoxCorners.TopRight) + " " + r(BoxCorners.BottomRight) + " " + r(BoxCorners.BottomLeft) + "';";
			if (!Color.IsEmpty) script += "t.style.backgroundColor='" + System.Drawing.ColorTranslator.ToHtml(Color) + "';";
			if (!BorderColor.IsEmpty) script += "t.style.border='1px solid " + System.Drawing.ColorTranslator.ToHtml(BorderColor) + "';";
			return script;
		}
	}

	/// <summary>Lets the target panel be moved by dragging its handle.</summary>
	public class DragPanelExtender : ExtenderControlBase
	{
		public string DragHandleID { get { return Prop("DragHandleID", ""); } set { ViewState["DragHandleID"] = value; } }

		protected override string Behaviour()
		{
			return "var h=document.getElementById('" + Js(ClientIdOf(DragHandleID)) + "')||t;h.style.cursor='move';"
				+ "h.addEventListener('mousedown',function(e){var r=t.getBoundingClientRect(),dx=e.clientX-r.left,dy=e.clientY-r.top;t.style.position='fixed';"
				+ "function mv(m){t.style.left=(m.clientX-dx)+'px';t.style.top=(m.clientY-dy)+'px';}"
				+ "function up(){document.removeEventListener('mousemove',mv);document.removeEventListener('mouseup',up);}"
				+ "document.addEventListener('mousemove',mv);document.addEventListener('mouseup',up);e.preventDefault();});";
		}
	}

	/// <summary>A panel shown over the page, with the rest greyed out; the target opens it, the OK and cancel controls close it.</summary>
	public class ModalPopupExtender : ExtenderControlBase
	{
		private bool show;

		public string PopupControlID { get { return Prop("PopupControlID", ""); } set { ViewState["PopupControlID"] = value; } }
		public string OkControlID { get { return Prop("OkControlID", ""); } set { ViewState["OkControlID"] = value; } }
		public string CancelControlID { get { return Prop("CancelControlID", ""); } set { ViewState["CancelControlID"] = value; } }
		public string OnOkScript { get { return Prop("OnOkScript", ""); } set { ViewState["OnOkScript"] = value; } }
		public string OnCancelScript { get { return Prop("OnCancelScript", ""); } set { ViewState["OnCancelScript"] = value; } }
		public string BackgroundCssClass { get { return Prop("BackgroundCssClass", ""); } set { ViewState["BackgroundCssClass"] = value; } }
		/// <summary>
		/// DropShadow is stored but never read by Behaviour, so no shadow is drawn, unlike the
		/// toolkit's popup.
		/// </summary>
		public bool DropShadow { get { return Prop("DropShadow", false); } set { ViewState["DropShadow"] = value; } }

		/// <summary>Opens the popup when the page arrives.</summary>
		public void Show() { show = true; }
		public void Hide() { show = false; }

		protected override string Behaviour()
		{
			return "var p=document.getElementById('" + Js(ClientIdOf(PopupControlID)) + "');if(!p)return;var b=document.createElement('div');"
				+ "b.className='" + Js(BackgroundCssClass) + "';b.style.cssText='position:fixed;left:0;top:0;width:100%;height:100%;z-index:9999;display:none;background:rgba(0,0,0,0.3)';"
				+ "document.body.appendChild(b);function open(){b.style.display='block';p.style.display='block';p.style.position='fixed';p.style.zIndex='10000';"
				+ "p.style.left=Math.max(0,(window.innerWidth-p.offsetWidth)/2)+'px';p.style.top=Math.max(0,(window.innerHeight-p.offsetHeight)/2)+'px';}"
				+ "function close(s){b.style.display='none';p.style.display='none';if(s)eval(s);}"
				+ "t.addEventListener('click',function(e){e.preventDefault();open();});"
				+ "var ok=document.getElementById('" + Js(ClientIdOf(OkControlID)) + "');if(ok)ok.addEventListener('click',function(e){e.preventDefault();close('" + Js(OnOkScript) + "');});"
				+ "var no=document.getElementById('" + Js(ClientIdOf(CancelControlID)) + "');if(no)no.addEventListener('click',function(e){e.preventDefault();close('" + Js(OnCancelScript) + "');});"
				+ (show ? "open();" : "");
		}
	}

	public enum PopupControlPopupPosition { Center, Top, Left, Bottom, Right }

	/// <summary>A panel that opens beside the target when it is clicked or focused, and closes on a click elsewhere.</summary>
	public class PopupControlExtender : ExtenderControlBase
	{
		public string PopupControlID { get { return Prop("PopupControlID", ""); } set { ViewState["PopupControlID"] = value; } }
		public PopupControlPopupPosition Position { get { return Prop("Position", PopupControlPopupPosition.Bottom); } set { ViewState["Position"] = value; } }
		public int OffsetX { get { return Prop("OffsetX", 0); } set { ViewState["OffsetX"] = value; } }
		public int OffsetY { get { return Prop("OffsetY", 0); } set { ViewState["OffsetY"] = value; } }

		protected override string Behaviour()
		{
			string x = Position == PopupControlPopupPosition.Left ? "r.left-p.offsetWidth" : Position == PopupControlPopupPosition.Right ? "r.right" : "r.left";
			string y = Position == PopupControlPopupPosition.Top ? "r.top-p.offsetHeight" : Position == PopupControlPopupPosition.Bottom ? "r.bottom" : "r.top";
			return "var p=document.getElementById('" + Js(ClientIdOf(PopupControlID)) + "');if(!p)return;"
				+ "function open(){var r=t.getBoundingClientRect();p.style.display='block';p.style.position='absolute';p.style.zIndex='1000';"
				+ "p.style.left=(window.pageXOffset+" + x + "+" + OffsetX.ToString(CultureInfo.InvariantCulture) + ")+'px';"
				+ "p.style.top=(window.pageYOffset+" + y + "+" + OffsetY.ToString(CultureInfo.InvariantCulture) + ")+'px';}"
				+ "t.addEventListener('click',open);t.addEventListener('focus',open);"
				+ "document.addEventListener('click',function(e){if(!p.contains(e.target)&&!t.contains(e.target))p.style.display='none';});";
		}
	}

	public class RatingEventArgs : EventArgs
	{
		public RatingEventArgs(string value) { Value = value; }
		public string Value { get; private set; }
	}

	/// <summary>A row of stars; clicking one sets CurrentRating, sent back in a hidden field.</summary>
	public class Rating : WebControl, IPostBackDataHandler
	{
		public Rating() : base(HtmlTextWriterTag.Span) { }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public int CurrentRating { get { return Prop("CurrentRating", 0); } set { ViewState["CurrentRating"] = value; } }
		public int MaxRating { get { return Prop("MaxRating", 5); } set { ViewState["MaxRating"] = value; } }
		public bool ReadOnly { get { return Prop("ReadOnly", false); } set { ViewState["ReadOnly"] = value; } }
		public bool AutoPostBack { get { return Prop("AutoPostBack", false); } set { ViewState["AutoPostBack"] = value; } }
		public string StarCssClass { get { return Prop("StarCssClass", ""); } set { ViewState["StarCssClass"] = value; } }
		public string FilledStarCssClass { get { return Prop("FilledStarCssClass", ""); } set { ViewState["FilledStarCssClass"] = value; } }
		public string EmptyStarCssClass { get { return Prop("EmptyStarCssClass", ""); } set { ViewState["EmptyStarCssClass"] = value; } }

		public event EventHandler<RatingEventArgs> Changed;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			Page.RegisterRequiresPostBack(this);
			if (AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
		}

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			int value;
			if (ReadOnly || !int.TryParse(post[UniqueID], out value) || value < 0 || value > MaxRating || value == CurrentRating) return false;
			CurrentRating = value;
			return true;
		}

		public void RaisePostDataChangedEvent() { if (Changed != null) Changed(this, new RatingEventArgs(CurrentRating.ToString(CultureInfo.InvariantCulture))); }

		protected override void RenderContents(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			w.AddAttribute(HtmlTextWriterAttribute.Value, CurrentRating.ToString(CultureInfo.InvariantCulture));
			w.RenderBeginTag(HtmlTextWriterTag.Input);
			w.RenderEndTag();
			for (int i = 1; i <= MaxRating; i++)
			{
				w.AddAttribute(HtmlTextWriterAttribute.Class, (StarCssClass + " " + (i <= CurrentRating ? FilledStarCssClass : EmptyStarCssClass)).Trim());
				w.AddAttribute("data-star", i.ToString(CultureInfo.InvariantCulture));
				if (!ReadOnly)
					w.AddAttribute(HtmlTextWriterAttribute.Onclick, "var s=this.parentNode,v=" + i + ";s.getElementsByTagName('input')[0].value=v;"
						+ "var a=s.querySelectorAll('[data-star]');for(var k=0;k<a.length;k++)a[k].innerHTML=k<v?'&#9733;':'&#9734;';"
						+ (AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") + ";" : ""));
				w.RenderBeginTag(HtmlTextWriterTag.Span);
				w.Write(i <= CurrentRating ? "&#9733;" : "&#9734;");
				w.RenderEndTag();
			}
		}
	}
}
