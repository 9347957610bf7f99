// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// Tool tip, spell check, window, splitter, editor, scheduler, the managers and the code block.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace Telerik.Web.UI
{
	public enum ToolTipPosition { TopLeft, TopCenter, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, BottomCenter, BottomRight }
	public enum ToolTipShowEvent { OnMouseOver, OnClick, OnRightClick, OnFocus, FromCode }
	public enum ToolTipHideEvent { Default, LeaveToolTip, ManualClose, LeaveTargetAndToolTip, FromCode }
	public enum ToolTipScrolling { Auto, None, X, Y, Both, Default }

	/// <summary>A box of content shown beside its target on the chosen event and hidden again on the other.</summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadToolTip : RadWebControl
	{
		private bool showNow;
		public RadToolTip() : base(HtmlTextWriterTag.Div) { }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public string TargetControlID { get { return Prop("TargetControlID", ""); } set { ViewState["TargetControlID"] = value; } }
		public string Text { get { return Prop("Text", ""); } set { ViewState["Text"] = value; } }
		public ToolTipPosition Position { get { return Prop("Position", ToolTipPosition.BottomCenter); } set { ViewState["Position"] = value; } }
		public ToolTipShowEvent ShowEvent { get { return Prop("ShowEvent", ToolTipShowEvent.OnMouseOver); } set { ViewState["ShowEvent"] = value; } }
		public ToolTipHideEvent HideEvent { get { return Prop("HideEvent", ToolTipHideEvent.Default); } set { ViewState["HideEvent"] = value; } }
		public ToolTipScrolling ContentScrolling { get { return Prop("ContentScrolling", ToolTipScrolling.Default); } set { ViewState["ContentScrolling"] = value; } }
		public bool IsClientID { get { return Prop("IsClientID", false); } set { ViewState["IsClientID"] = value; } }

		/// <summary>Shows the tip when the page has loaded.</summary>
		public void Show() { showNow = true; }

		private string TargetClientID
		{
			get
			{
				if (IsClientID || TargetControlID.Length == 0) return TargetControlID;
				Control c = NamingContainer == null ? null : NamingContainer.FindControl(TargetControlID);
				return c == null ? TargetControlID : c.ClientID;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			string id = ClientID, target = TargetClientID;
			string place = "var t=document.getElementById('" + target + "'),p=document.getElementById('" + id + "');if(!p)return;if(t){var r=t.getBoundingClientRect();"
				+ "p.style.left=(window.pageXOffset+r." + (Position.ToString().EndsWith("Left") ? "left-p.offsetWidth" : Position.ToString().EndsWith("Right") ? "right" : "left") + ")+'px';"
				+ "p.style.top=(window.pageYOffset+r." + (Position.ToString().StartsWith("Top") ? "top-p.offsetHeight" : Position.ToString().StartsWith("Bottom") ? "bottom" : "top") + ")+'px';}p.style.display='block';";
			var script = new System.Text.StringBuilder("(function(){function show(){" + place + "}function hide(){var p=document.getElementById('" + id + "');if(p)p.style.display='none';}");
			script.Append("var t=document.getElementById('" + target + "');if(t){");
			string on = ShowEvent == ToolTipShowEvent.OnClick ? "click" : ShowEvent == ToolTipShowEvent.OnRightClick ? "contextmenu" : ShowEvent == ToolTipShowEvent.OnFocus ? "focus" : ShowEvent == ToolTipShowEvent.OnMouseOver ? "mouseover" : null;
			if (on != null) script.Append("t.addEventListener('" + on + "',function(e){show();" + (on == "contextmenu" ? "e.preventDefault();" : "") + "});");
			if (HideEvent == ToolTipHideEvent.Default || HideEvent == ToolTipHideEvent.LeaveTargetAndToolTip) script.Append("t.addEventListener('mouseout',hide);");
			script.Append("}");
			if (HideEvent == ToolTipHideEvent.LeaveToolTip || HideEvent == ToolTipHideEvent.LeaveTargetAndToolTip) script.Append("document.getElementById('" + id + "').addEventListener('mouseleave',hide);");
			if (showNow) script.Append("show();");
			ClientScript.Startup(this, "tip", script.Append("})();").ToString());
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			w.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			w.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "1000");
			if (ContentScrolling != ToolTipScrolling.None && ContentScrolling != ToolTipScrolling.Default)
				w.AddStyleAttribute(ContentScrolling == ToolTipScrolling.X ? "overflow-x" : ContentScrolling == ToolTipScrolling.Y ? "overflow-y" : "overflow", "auto");
			base.AddAttributesToRender(w);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			if (HideEvent == ToolTipHideEvent.ManualClose)
				w.Write("<a href=\"#\" onclick=\"this.parentNode.style.display='none';return false;\">[x]</a>");
			if (Text.Length > 0) w.Write(Text);
			base.RenderContents(w);
		}
	}

	public enum ButtonType { PushButton, LinkButton, ImageButton, None }

	/// <summary>
	/// A button that turns on the browser's spelling check for the control to check and moves the focus there. Its
	/// client object's startSpellCheck does the same; with ButtonType None the button is not shown and a page's own
	/// button starts the check through $find(id).startSpellCheck().
	/// </summary>
	public class RadSpell : RadWebControl
	{
		public RadSpell() : base(HtmlTextWriterTag.Input) { }
		public string ControlToCheck { get { return (string)ViewState["ControlToCheck"] ?? ""; } set { ViewState["ControlToCheck"] = value; } }
		public string ButtonText { get { return (string)ViewState["ButtonText"] ?? "Spell Check"; } set { ViewState["ButtonText"] = value; } }
		public ButtonType ButtonType { get { return (ButtonType?)ViewState["ButtonType"] ?? ButtonType.PushButton; } set { ViewState["ButtonType"] = value; } }

		/// <summary>At load, so that a button first shown by a partial postback (a save dialog's) finds the client objects.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ClientScript.ClientObjects(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			Control c = NamingContainer == null ? null : NamingContainer.FindControl(ControlToCheck);
			string target = c == null ? ControlToCheck : c.ClientID;
			w.AddAttribute(HtmlTextWriterAttribute.Type, "button");
			w.AddAttribute(HtmlTextWriterAttribute.Value, ButtonText);
			w.AddAttribute("data-radclient", "spell");
			w.AddAttribute("data-controltocheck", target);
			w.AddAttribute(HtmlTextWriterAttribute.Onclick, "$find(this.id).startSpellCheck();return false;");
			// LinkButton and ImageButton give the same push button here, where Telerik draws a
			// link or an image for them; only None changes anything, by hiding the button.
			if (ButtonType == ButtonType.None) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(w);
		}
	}

	/// <summary>A block of markup with code expressions; written as it is.</summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadCodeBlock : Control { }

	/// <summary>Writes links to the style sheets named in StyleSheets.</summary>
	[ParseChildren(true), PersistChildren(false)]
	public class RadStyleSheetManager : Control
	{
		private readonly List<StyleSheetReference> styleSheets = new List<StyleSheetReference>();
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<StyleSheetReference> StyleSheets { get { return styleSheets; } }

		protected override void Render(HtmlTextWriter w)
		{
			// Only Path is read: Name and Assembly, which in Telerik name a style sheet embedded
			// in an assembly, are ignored here, and each sheet gets its own link instead of
			// Telerik's combined request.
			foreach (StyleSheetReference s in styleSheets.Where(s => !string.IsNullOrEmpty(s.Path)))
				w.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", HttpUtility.HtmlAttributeEncode(ResolveClientUrl(s.Path)));
		}
	}

	public class StyleSheetReference
	{
		public string Path { get; set; }
		public string Name { get; set; }
		public string Assembly { get; set; }
	}

	public class RadScriptManager : ScriptManager { }

	/// <summary>Partial-page update settings; the pages post back whole here, so it keeps its settings and any scripts to run.</summary>
	public class RadAjaxManager : Control
	{
		private readonly List<string> responseScripts = new List<string>();
		public List<string> ResponseScripts { get { return responseScripts; } }
		public bool EnableAJAX { get; set; }
		public static RadAjaxManager GetCurrent(Page page) { return page == null ? null : FindIn(page); }

		private static RadAjaxManager FindIn(Control c)
		{
			foreach (Control child in c.Controls) { var m = child as RadAjaxManager ?? FindIn(child); if (m != null) return m; }
			return null;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (responseScripts.Count > 0) ClientScript.Startup(this, "scripts", string.Join(";", responseScripts) + ";");
		}
	}

	public class RadAjaxManagerProxy : Control { }

	/// <summary>A box holding a frame with NavigateUrl, shown when VisibleOnPageLoad is set.</summary>
	public class RadWindow : RadWebControl
	{
		public RadWindow() : base(HtmlTextWriterTag.Div) { }
		public string NavigateUrl { get { return (string)ViewState["NavigateUrl"] ?? ""; } set { ViewState["NavigateUrl"] = value; } }
		public bool VisibleOnPageLoad { get { return (bool?)ViewState["VisibleOnPageLoad"] ?? false; } set { ViewState["VisibleOnPageLoad"] = value; } }
		public string Title { get { return (string)ViewState["Title"] ?? ""; } set { ViewState["Title"] = value; } }
		/// <summary>
		/// Modal is stored but never read, so the box gets no overlay, while a modal Telerik window
		/// blocks the page behind it until it closes.
		/// </summary>
		public bool Modal { get { return (bool?)ViewState["Modal"] ?? false; } set { ViewState["Modal"] = value; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			if (!VisibleOnPageLoad) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			w.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
			w.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "1000");
			base.AddAttributesToRender(w);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			w.Write("<div><span>{0}</span> <a href=\"#\" onclick=\"this.parentNode.parentNode.style.display='none';return false;\">[x]</a></div>", HttpUtility.HtmlEncode(Title));
			if (NavigateUrl.Length > 0)
				w.Write("<iframe src=\"{0}\" style=\"width:100%;height:100%;border:0\"></iframe>", HttpUtility.HtmlAttributeEncode(ResolveClientUrl(NavigateUrl)));
			base.RenderContents(w);
		}
	}

	/// <summary>Panes side by side (or one above the other), parted by split bars that fold the pane before them.</summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadSplitter : RadWebControl
	{
		public RadSplitter() : base(HtmlTextWriterTag.Div) { }
		public Orientation Orientation { get { return (Orientation?)ViewState["Orientation"] ?? Orientation.Vertical; } set { ViewState["Orientation"] = value; } }
		/// <summary>Pixels taken off the window height when the splitter fills it.</summary>
		public int HeightOffset { get { return (int?)ViewState["HeightOffset"] ?? 0; } set { ViewState["HeightOffset"] = value; } }
		/// <summary>
		/// VisibleDuringInit is stored but never read here, so the splitter is always shown at
		/// once; in Telerik, false keeps it hidden until the client has sized it.
		/// </summary>
		public bool VisibleDuringInit { get { return (bool?)ViewState["VisibleDuringInit"] ?? true; } set { ViewState["VisibleDuringInit"] = value; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddStyleAttribute("display", "flex");
			w.AddStyleAttribute("flex-direction", Orientation == Orientation.Vertical ? "row" : "column");
			if (HeightOffset > 0 && Height.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Height, "calc(100vh - " + HeightOffset + "px)");
			base.AddAttributesToRender(w);
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class RadPane : RadWebControl
	{
		public RadPane() : base(HtmlTextWriterTag.Div) { }
		public bool Collapsed { get { return (bool?)ViewState["Collapsed"] ?? false; } set { ViewState["Collapsed"] = value; } }
		public string Scrolling { get { return (string)ViewState["Scrolling"] ?? "Both"; } set { ViewState["Scrolling"] = value; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			if (Collapsed) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			// Any value but "None" gives overflow auto on both axes, so "X" and "Y" scroll both
			// ways here, where Telerik scrolls only along the named axis.
			if (Scrolling != "None") w.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
			base.AddAttributesToRender(w);
		}
	}

	public class RadSplitBar : RadWebControl
	{
		public RadSplitBar() : base(HtmlTextWriterTag.Div) { }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddStyleAttribute("flex", "0 0 6px");
			w.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
			// A click only hides or shows the pane just before the bar; this stub offers no
			// dragging to resize the panes, which Telerik's split bar does.
			w.AddAttribute(HtmlTextWriterAttribute.Onclick, "var p=this.previousElementSibling;if(p)p.style.display=p.style.display=='none'?'':'none';");
			base.AddAttributesToRender(w);
		}
	}

	public enum EditorToolbarMode { Default, Floating, PageTop, ShowOnFocus, RibbonBar }

	public class EditorTool
	{
		public EditorTool() { Enabled = true; }
		public EditorTool(string name) : this() { Name = name; }
		public string Name { get; set; }
		public string Text { get; set; }
		public bool Enabled { get; set; }
	}

	/// <summary>Settings of the editor's image dialog.</summary>
	public class ImageManagerDialogConfiguration
	{
		public string ContentProviderTypeName { get; set; }
		public string[] ViewPaths { get; set; }
		public string[] UploadPaths { get; set; }
		public string[] DeletePaths { get; set; }
		public string[] SearchPatterns { get; set; }
	}

	/// <summary>An HTML editor: a text area holding the HTML; the tools are read from ToolsFile.</summary>
	public class RadEditor : RadWebControl, IPostBackDataHandler
	{
		private List<EditorTool> tools;

		public RadEditor() : base(HtmlTextWriterTag.Textarea) { ImageManager = new ImageManagerDialogConfiguration(); }

		public string Content { get { return (string)ViewState["Content"] ?? ""; } set { ViewState["Content"] = value; } }
		public string Html { get { return Content; } set { Content = value; } }
		public string Text { get { return HttpUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(Content, "<[^>]*>", "")); } }
		/// <summary>
		/// ToolbarMode, OnClientCommandExecuting and ImageManager are kept but never read here: no
		/// tool bar is drawn, no client command runs and no image dialog exists, while Telerik's
		/// editor builds its tool bar and dialogs from them.
		/// </summary>
		public EditorToolbarMode ToolbarMode { get { return (EditorToolbarMode?)ViewState["ToolbarMode"] ?? EditorToolbarMode.Default; } set { ViewState["ToolbarMode"] = value; } }
		public string ToolsFile { get { return (string)ViewState["ToolsFile"] ?? ""; } set { ViewState["ToolsFile"] = value; tools = null; } }
		public string OnClientCommandExecuting { get { return (string)ViewState["OnClientCommandExecuting"] ?? ""; } set { ViewState["OnClientCommandExecuting"] = value; } }
		/// <summary>A client function called with the editor's client object once it is on the page (after each partial postback that writes it).</summary>
		public string OnClientLoad { get { return (string)ViewState["OnClientLoad"] ?? ""; } set { ViewState["OnClientLoad"] = value; } }
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ImageManagerDialogConfiguration ImageManager { get; private set; }

		public event EventHandler TextChanged;

		/// <summary>The tools named in ToolsFile (elements "tool" with a "name").</summary>
		public IList<EditorTool> Tools
		{
			get
			{
				if (tools != null) return tools;
				tools = new List<EditorTool>();
				string path = ToolsFile.Length == 0 || Context == null ? null : MapPathSecure(ToolsFile);
				if (path != null && File.Exists(path))
					tools.AddRange(XDocument.Load(path).Descendants("tool").Where(t => t.Attribute("name") != null)
						.Select(t => new EditorTool((string)t.Attribute("name")) { Text = (string)t.Attribute("text") }));
				return tools;
			}
		}

		public EditorTool FindTool(string name) { return Tools.FirstOrDefault(t => t.Name == name); }

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			string posted = post[UniqueID];
			if (posted == null || posted == Content) return false;
			Content = posted;
			return true;
		}

		public void RaisePostDataChangedEvent() { if (TextChanged != null) TextChanged(this, EventArgs.Empty); }

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			ClientScript.ClientObjects(this);
			if (OnClientLoad.Length == 0) return;
			string script = ";(function(){var e=document.getElementById('" + ClientID + "');if(e)" + OnClientLoad + "(radClient.editor(e),null);})();";
			if (ScriptManager.GetCurrent(Page) != null) ScriptManager.RegisterStartupScript(this, typeof(RadEditor), "load" + ClientID, script, true);
			else Page.ClientScript.RegisterStartupScript(typeof(RadEditor), "load" + ClientID, script, true);
		}

		/// <summary>Tab inserts a tab, as the editor's InsertTab shortcut does, unless removeShortCut('InsertTab') took it away.</summary>
		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			w.AddAttribute(HtmlTextWriterAttribute.Rows, "10");
			w.AddAttribute("data-radclient", "editor");
			w.AddAttribute("onkeydown", "return radClient.insertTab(this,event)");
			base.AddAttributesToRender(w);
		}

		/// <summary>
		/// The HTML is shown as source text in a plain text area, not edited as formatted content
		/// as in Telerik's editor.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter w) { w.WriteEncodedText(Content); }
	}

	public enum SchedulerNavigationCommand { NavigateToPreviousPeriod, NavigateToNextPeriod, NavigateToSelectedDate, SwitchToDayView, SwitchToWeekView, SwitchToMonthView, SwitchToSelectedDay }
	public enum SchedulerViewType { DayView, WeekView, MonthView }
	public enum OverflowBehavior { Scroll, Expand, Auto }

	public class Appointment
	{
		public object ID { get; set; }
		public string Subject { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public string ToolTip { get; set; }
		public object DataItem { get; set; }
	}

	public class AppointmentCollection : List<Appointment> { }

	public class SchedulerNavigationCompleteEventArgs : EventArgs
	{
		public SchedulerNavigationCompleteEventArgs(SchedulerNavigationCommand command) { Command = command; }
		public SchedulerNavigationCommand Command { get; private set; }
	}

	public delegate void SchedulerNavigationCompleteEventHandler(object sender, SchedulerNavigationCompleteEventArgs e);

	/// <summary>A day, week or month of appointments read from the data source (kept across postbacks), with links to move between periods and views.</summary>
	public class RadScheduler : DataBoundControl, IPostBackEventHandler
	{
		private readonly AppointmentCollection appointments = new AppointmentCollection();
		private bool bound;

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public DateTime SelectedDate { get { return Prop("SelectedDate", DateTime.Today); } set { ViewState["SelectedDate"] = value; } }
		public SchedulerViewType SelectedView { get { return Prop("SelectedView", SchedulerViewType.WeekView); } set { ViewState["SelectedView"] = value; } }
		public OverflowBehavior OverflowBehavior { get { return Prop("OverflowBehavior", OverflowBehavior.Scroll); } set { ViewState["OverflowBehavior"] = value; } }
		/// <summary>Added to the stored (UTC) times to show them.</summary>
		public TimeSpan TimeZoneOffset { get { return Prop("TimeZoneOffset", TimeSpan.Zero); } set { ViewState["TimeZoneOffset"] = value; } }
		public string DataKeyField { get { return Prop("DataKeyField", ""); } set { ViewState["DataKeyField"] = value; } }
		public string DataSubjectField { get { return Prop("DataSubjectField", ""); } set { ViewState["DataSubjectField"] = value; } }
		public string DataStartField { get { return Prop("DataStartField", ""); } set { ViewState["DataStartField"] = value; } }
		public string DataEndField { get { return Prop("DataEndField", ""); } set { ViewState["DataEndField"] = value; } }

		public event SchedulerNavigationCompleteEventHandler NavigationComplete;

		/// <summary>The appointments, read from the data source when it was set and not yet bound.</summary>
		public AppointmentCollection Appointments
		{
			get { if (!bound && (DataSource != null || DataSourceID.Length > 0)) DataBind(); return appointments; }
		}

		public DateTime UtcToDisplay(DateTime utc) { return utc + TimeZoneOffset; }
		public DateTime DisplayToUtc(DateTime display) { return display - TimeZoneOffset; }

		protected override void PerformDataBinding(IEnumerable data)
		{
			base.PerformDataBinding(data);
			bound = true;
			appointments.Clear();
			if (data == null) return;
			foreach (object record in data)
			{
				object start = ItemList.Eval(record, DataStartField), end = ItemList.Eval(record, DataEndField);
				if (!(start is DateTime)) continue;
				appointments.Add(new Appointment
				{
					ID = DataKeyField.Length > 0 ? ItemList.Eval(record, DataKeyField) : null,
					Subject = ItemList.Field(record, DataSubjectField) ?? "",
					Start = (DateTime)start,
					End = end is DateTime ? (DateTime)end : (DateTime)start,
					DataItem = record
				});
			}
			ViewState["Appointments"] = appointments.Select(a => new object[] { a.ID, a.Subject, a.Start, a.End }).ToArray();
		}

		/// <summary>The appointments bound on an earlier request are kept across postbacks (without their data items).</summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			if (!bound && ViewState["Appointments"] is object[][] kept)
				appointments.AddRange(kept.Select(a => new Appointment { ID = a[0], Subject = (string)a[1], Start = (DateTime)a[2], End = (DateTime)a[3] }));
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (!bound && (DataSource != null || DataSourceID.Length > 0)) DataBind();
			base.OnPreRender(e);
		}

		private DateTime PeriodStart
		{
			get
			{
				DateTime d = SelectedDate.Date;
				return SelectedView == SchedulerViewType.DayView ? d : SelectedView == SchedulerViewType.WeekView ? d.AddDays(-(int)d.DayOfWeek) : new DateTime(d.Year, d.Month, 1);
			}
		}

		private DateTime PeriodEnd
		{
			get { DateTime s = PeriodStart; return SelectedView == SchedulerViewType.DayView ? s.AddDays(1) : SelectedView == SchedulerViewType.WeekView ? s.AddDays(7) : s.AddMonths(1); }
		}

		/// <summary>Argument: a SchedulerNavigationCommand name.</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			var command = (SchedulerNavigationCommand)Enum.Parse(typeof(SchedulerNavigationCommand), eventArgument);
			int step = command == SchedulerNavigationCommand.NavigateToPreviousPeriod ? -1 : command == SchedulerNavigationCommand.NavigateToNextPeriod ? 1 : 0;
			if (step != 0)
				SelectedDate = SelectedView == SchedulerViewType.DayView ? SelectedDate.AddDays(step) : SelectedView == SchedulerViewType.WeekView ? SelectedDate.AddDays(7 * step) : SelectedDate.AddMonths(step);
			// SwitchToSelectedDay changes neither the date nor the view here and only raises
			// NavigationComplete, whereas Telerik moves to the day view of the day that was
			// clicked.
			if (command == SchedulerNavigationCommand.SwitchToDayView) SelectedView = SchedulerViewType.DayView;
			if (command == SchedulerNavigationCommand.SwitchToWeekView) SelectedView = SchedulerViewType.WeekView;
			if (command == SchedulerNavigationCommand.SwitchToMonthView) SelectedView = SchedulerViewType.MonthView;
			if (command == SchedulerNavigationCommand.NavigateToSelectedDate) SelectedDate = DateTime.Today;
			if (NavigationComplete != null) NavigationComplete(this, new SchedulerNavigationCompleteEventArgs(command));
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			if (OverflowBehavior == OverflowBehavior.Scroll) w.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
			base.AddAttributesToRender(w);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			foreach (SchedulerNavigationCommand c in new[] { SchedulerNavigationCommand.NavigateToPreviousPeriod, SchedulerNavigationCommand.NavigateToSelectedDate, SchedulerNavigationCommand.NavigateToNextPeriod,
				SchedulerNavigationCommand.SwitchToDayView, SchedulerNavigationCommand.SwitchToWeekView, SchedulerNavigationCommand.SwitchToMonthView })
			{
				string label = c.ToString().Replace("NavigateTo", "").Replace("SwitchTo", "").Replace("SelectedDate", "Today");
				w.Write("<a href=\"{0}\">{1}</a> ", HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, c.ToString())), label);
			}
			// Every view is one table row per day with its appointments as text; Telerik's day and
			// week views show time slots and its month view a grid of weeks.
			w.RenderBeginTag(HtmlTextWriterTag.Table);
			for (DateTime day = PeriodStart; day < PeriodEnd; day = day.AddDays(1))
			{
				w.RenderBeginTag(HtmlTextWriterTag.Tr);
				w.RenderBeginTag(HtmlTextWriterTag.Th);
				w.WriteEncodedText(day.ToString("ddd d MMM", CultureInfo.CurrentCulture));
				w.RenderEndTag();
				w.RenderBeginTag(HtmlTextWriterTag.Td);
				DateTime d = day;
				foreach (Appointment a in Appointments.Where(a => UtcToDisplay(a.Start) < d.AddDays(1) && (UtcToDisplay(a.End) > d || UtcToDisplay(a.Start) >= d)).OrderBy(a => a.Start))
				{
					if (!string.IsNullOrEmpty(a.ToolTip)) w.AddAttribute(HtmlTextWriterAttribute.Title, a.ToolTip);
					w.RenderBeginTag(HtmlTextWriterTag.Div);
					w.WriteEncodedText(UtcToDisplay(a.Start).ToString("t", CultureInfo.CurrentCulture) + " - " + UtcToDisplay(a.End).ToString("t", CultureInfo.CurrentCulture) + " " + a.Subject);
					w.RenderEndTag();
				}
				w.RenderEndTag();
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}
}

namespace Telerik.Charting
{
	/// <summary>Chart kinds, numbered as the product's chart definitions store them (Fenvolia.cSupport.Entities.ChartType).</summary>
	public enum ChartSeriesType
	{
		Bar = 1, Line = 4, Area = 5, Pie = 8, Bubble = 12, Point = 13, TagCloud = 17, Column = 21, Scatter = 22
	}
}
