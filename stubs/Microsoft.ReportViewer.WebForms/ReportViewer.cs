// Stand-in for the outside library Microsoft.ReportViewer.WebForms (namespace Microsoft.Reporting.WebForms),
// written for this build on Linux. Shows a report of a report server in a frame, through the
// server's URL access (?/path&rs:Command=Render&parameter=value).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
	public class ReportParameter
	{
		public ReportParameter() { Values = new StringCollection(); Visible = true; }
		public ReportParameter(string name) : this() { Name = name; }
		public ReportParameter(string name, string value) : this(name) { Values.Add(value); }
		public ReportParameter(string name, string[] values) : this(name) { Values.AddRange(values); }
		public ReportParameter(string name, string[] values, bool visible) : this(name, values) { Visible = visible; }
		public string Name { get; set; }
		public StringCollection Values { get; private set; }
		public bool Visible { get; set; }
	}

	public enum ProcessingMode { Local, Remote }

	/// <summary>Which report of which server, with the parameter values to run it with.</summary>
	public class ServerReport
	{
		internal readonly Dictionary<string, string[]> Parameters = new Dictionary<string, string[]>();
		internal int Version;

		public Uri ReportServerUrl { get; set; }
		public string ReportPath { get; set; }

		public void SetParameters(IEnumerable<ReportParameter> parameters)
		{
			foreach (ReportParameter p in parameters) Parameters[p.Name] = p.Values.Cast<string>().ToArray();
		}

		public void SetParameters(ReportParameter parameter) { SetParameters(new[] { parameter }); }

		/// <summary>
		/// Returns the values set through SetParameters, as ReportParameter objects, whereas the
		/// library returns the report's own parameter definitions as a
		/// ReportParameterInfoCollection.
		/// </summary>
		public IList<ReportParameter> GetParameters() { return Parameters.Select(p => new ReportParameter(p.Key, p.Value)).ToList(); }

		/// <summary>Makes the frame load the report again.</summary>
		public void Refresh() { Version++; }

		/// <summary>The address that renders the report; a null value is sent as name:isnull=true.</summary>
		public string RenderUrl(bool toolbar, bool prompts, int page)
		{
			if (ReportServerUrl == null || string.IsNullOrEmpty(ReportPath)) return null;
			var url = new StringBuilder(ReportServerUrl.ToString().TrimEnd('?')).Append('?').Append(HttpUtility.UrlPathEncode(ReportPath)).Append("&rs:Command=Render");
			if (!toolbar) url.Append("&rc:Toolbar=false");
			if (!prompts) url.Append("&rc:Parameters=false");
			if (page > 1) url.Append("&rc:Section=").Append(page.ToString(CultureInfo.InvariantCulture));
			foreach (KeyValuePair<string, string[]> p in Parameters)
				foreach (string v in p.Value.DefaultIfEmpty(null))
					url.Append('&').Append(HttpUtility.UrlEncode(p.Key)).Append(v == null ? ":isnull=true" : "=" + HttpUtility.UrlEncode(v));
			if (Version > 0) url.Append("&rs:ClearSession=true&rc:Stamp=").Append(Version.ToString(CultureInfo.InvariantCulture));
			return url.ToString();
		}
	}

	public class ReportViewer : WebControl
	{
		public ReportViewer() : base(HtmlTextWriterTag.Iframe) { ServerReport = new ServerReport(); }

		public ServerReport ServerReport { get; private set; }

		private bool Flag(string key) { return (bool?)ViewState[key] ?? true; }
		/// <summary>
		/// ProcessingMode is stored but never read: the frame always shows the server report, where
		/// the library's Local mode renders a local report instead.
		/// </summary>
		public ProcessingMode ProcessingMode { get { return (ProcessingMode?)ViewState["ProcessingMode"] ?? ProcessingMode.Remote; } set { ViewState["ProcessingMode"] = value; } }
		public int CurrentPage { get { return (int?)ViewState["CurrentPage"] ?? 1; } set { ViewState["CurrentPage"] = value; } }
		public bool ShowToolBar { get { return Flag("ShowToolBar"); } set { ViewState["ShowToolBar"] = value; } }
		public bool ShowParameterPrompts { get { return Flag("ShowParameterPrompts"); } set { ViewState["ShowParameterPrompts"] = value; } }
		/// <summary>
		/// This flag and the ones below are stored but never read, so the toolbar parts they name
		/// are not hidden. Only ShowToolBar and ShowParameterPrompts reach the rendered address.
		/// </summary>
		public bool ShowPageNavigationControls { get { return Flag("ShowPageNavigationControls"); } set { ViewState["ShowPageNavigationControls"] = value; } }
		public bool ShowExportControls { get { return Flag("ShowExportControls"); } set { ViewState["ShowExportControls"] = value; } }
		public bool ShowFindControls { get { return Flag("ShowFindControls"); } set { ViewState["ShowFindControls"] = value; } }
		public bool ShowPrintButton { get { return Flag("ShowPrintButton"); } set { ViewState["ShowPrintButton"] = value; } }
		public bool ShowZoomControl { get { return Flag("ShowZoomControl"); } set { ViewState["ShowZoomControl"] = value; } }
		public bool ShowRefreshButton { get { return Flag("ShowRefreshButton"); } set { ViewState["ShowRefreshButton"] = value; } }

		/// <summary>Forgets the report and its parameters.</summary>
		public void Reset()
		{
			ServerReport = new ServerReport();
			CurrentPage = 1;
		}

		protected override object SaveViewState()
		{
			var r = ServerReport;
			return new Triplet(base.SaveViewState(), new object[] { r.ReportServerUrl == null ? null : r.ReportServerUrl.ToString(), r.ReportPath, r.Version },
				r.Parameters.Select(p => new object[] { p.Key, p.Value }).ToArray());
		}

		protected override void LoadViewState(object savedState)
		{
			var t = savedState as Triplet;
			if (t == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(t.First);
			var s = (object[])t.Second;
			ServerReport = new ServerReport { ReportServerUrl = s[0] == null ? null : new Uri((string)s[0]), ReportPath = (string)s[1], Version = (int)s[2] };
			foreach (object[] p in (object[])t.Third) ServerReport.Parameters[(string)p[0]] = (string[])p[1];
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			string url = ServerReport.RenderUrl(ShowToolBar, ShowParameterPrompts, CurrentPage);
			if (url != null) w.AddAttribute(HtmlTextWriterAttribute.Src, url);
			w.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "none");
			if (Width.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			base.AddAttributesToRender(w);
		}
	}
}
