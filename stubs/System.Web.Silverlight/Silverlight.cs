// Stand-in for the outside library System.Web.Silverlight (namespace System.Web.UI.SilverlightControls),
// written for this build on Linux. Writes the plug-in's object element with its parameters; the
// "not installed" template is shown by browsers without the plug-in.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.SilverlightControls
{
	public enum ScaleMode { None = 0, Zoom = 1, Stretch = 2 }

	public class Silverlight : WebControl
	{
		public Silverlight() : base(HtmlTextWriterTag.Object) { }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public string Source { get { return Prop("Source", ""); } set { ViewState["Source"] = value; } }
		public string InitParameters { get { return Prop("InitParameters", ""); } set { ViewState["InitParameters"] = value; } }
		public string MinimumVersion { get { return Prop("MinimumVersion", ""); } set { ViewState["MinimumVersion"] = value; } }
		public string OnPluginLoaded { get { return Prop("OnPluginLoaded", ""); } set { ViewState["OnPluginLoaded"] = value; } }
		public string OnPluginError { get { return Prop("OnPluginError", ""); } set { ViewState["OnPluginError"] = value; } }
		public bool Windowless { get { return Prop("Windowless", false); } set { ViewState["Windowless"] = value; } }
		public ScaleMode ScaleMode { get { return Prop("ScaleMode", ScaleMode.None); } set { ViewState["ScaleMode"] = value; } }

		[PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
		public ITemplate PluginNotInstalledTemplate { get; set; }

		protected override void CreateChildControls()
		{
			if (PluginNotInstalledTemplate != null) PluginNotInstalledTemplate.InstantiateIn(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute("data", "data:application/x-silverlight-2,");
			w.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-silverlight-2");
			if (ScaleMode == ScaleMode.Stretch) { w.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%"); w.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%"); }
			base.AddAttributesToRender(w);
		}

		private static void Param(HtmlTextWriter w, string name, string value)
		{
			if (string.IsNullOrEmpty(value)) return;
			w.AddAttribute(HtmlTextWriterAttribute.Name, name);
			w.AddAttribute(HtmlTextWriterAttribute.Value, value);
			w.RenderBeginTag("param");
			w.RenderEndTag();
		}

		/// <summary>
		/// No ScriptManager is needed here, because the object element and its param elements are
		/// written directly. The real control is a script control that requires a ScriptManager on
		/// the page and creates the plug-in through client script.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter w)
		{
			Param(w, "source", Source.Length == 0 ? "" : ResolveClientUrl(Source));
			Param(w, "initParams", InitParameters);
			Param(w, "minRuntimeVersion", MinimumVersion);
			Param(w, "onLoad", OnPluginLoaded);
			Param(w, "onError", OnPluginError);
			Param(w, "windowless", Windowless ? "true" : "false");
			Param(w, "autoUpgrade", "true");
			EnsureChildControls();
			RenderChildren(w);
		}
	}
}
