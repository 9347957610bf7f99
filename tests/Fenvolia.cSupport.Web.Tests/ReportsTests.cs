using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The reports on SQL Server Reporting Services, against the report server stand-in that
	/// tests/run starts (stubs/ReportServer, on 127.0.0.1:8300 with the reports of tests/Reports).
	/// </summary>
	public class ReportsTests : IClassFixture<WebDatabase>, IDisposable
	{
		private const string ReportServerUrl = "http://127.0.0.1:8300/ReportServer";
		private readonly WebDatabase database;

		public ReportsTests(WebDatabase database)
		{
			this.database = database;
			// Reporting switched on against the stand-in, as its start does, and read as Global.Application_Start reads it.
			database.Scalar("UPDATE [CONFIG] SET [SQL_SERVER_REPORTING_ENABLED] = 1, [SQL_REPORT_SERVER_URL] = @p0", ReportServerUrl);
			SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
		}

		public void Dispose()
		{
			this.database.Scalar("UPDATE [CONFIG] SET [SQL_SERVER_REPORTING_ENABLED] = 0");
			SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
		}

		/// <summary>The Reports tab's list: the folders and reports under the root folder, each report opening the report page on its path.</summary>
		[Fact]
		public void ReportListShowsTheCatalogsReportsEachOpeningTheReportPage()
		{
			StringWriter html = new StringWriter();
			// Where its markup stands, as LoadControl gives it.
			var list = new Fenvolia.Desktop.UserControls.Reports.SQLReportList { AppRelativeTemplateSourceDirectory = "~/Desktop/UserControls/Reports/" };

			list.RenderControl(new HtmlTextWriter(html));

			Assert.Contains("<li>Changes<ul>", html.ToString());
			Assert.Contains("/Desktop/TabbedPages/Reports/Report.aspx?ItemPath=%2fc.Support%2fReports%2fChanges%2fChanges+by+Type\">Changes by Type</a>", html.ToString());
			Assert.Contains("/Desktop/TabbedPages/Reports/Report.aspx?ItemPath=%2fc.Support%2fReports%2fIncidents+by+Status\">Incidents by Status</a>", html.ToString());
		}

		/// <summary>
		/// A new report viewer dock configured with a report of the tree (Oks), then a value of its
		/// parameter (Parameters Ok); reopened, it shows that report with that value.
		/// </summary>
		[Fact]
		public void ReportDockIsSavedWithItsReportAndParameterAndReopenedWithThem()
		{
			int dock = Convert.ToInt32(this.database.Scalar("INSERT INTO [PORTAL_COMPONENTS] ([POSITION], [WIDTH], [HEIGHT], [REFRESH_INTERVAL], [DISPLAY], [NAME], [TYPE], [ID_REP]) VALUES (0, 48, 1, 3600, 1, 'Report Viewer', 6, @p0); SELECT CAST(SCOPE_IDENTITY() AS int)", this.database.AdministratorId));
			string report = "/c.Support/Reports/Incidents by Status";
			Type type = typeof(Fenvolia.Desktop.ComponentPages.ReportViewer);
			// The pages are made outside a request, their handlers run in the rep's.
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			object page = NewDockPage(type, dock);
			object reopened = NewDockPage(type, dock);
			HttpContext.Current = SignedIn(string.Empty);
			type.GetMethod("ReportWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);
			Field<HtmlInputHidden>(type, page, "uxHidden_ReportPath").Value = report;
			Field<TextBox>(type, page, "uxTextBoxName").Text = "Incidents";
			Field<TextBox>(type, page, "uxtb_NewComponentRefresh").Text = "5";
			Field<DropDownList>(type, page, "uxDropDownList_Width").Items.Add("48.00");
			Field<DropDownList>(type, page, "uxddl_NewComponentHeight").SelectedValue = "2";

			type.GetMethod("uxbtn_Oks_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
			ListBox status = (ListBox)Field<PlaceHolder>(type, page, "uxParametersHolder").FindControl("Status");
			status.SelectedValue = "Closed";
			type.GetMethod("uxbtn_ParametersOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
			// Reopened as the tabbed dock frames it, with the saved report.
			HttpContext.Current = SignedIn("Report=" + HttpUtility.UrlEncode(report) + "&PortalId=" + dock + "&Width=48.00&Name=Incidents&Height=2&RefreshInterval=300&IsConfigured=False");
			// The request, as the host's ProcessRequest gives it to the page.
			typeof(Page).GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reopened, HttpContext.Current);
			typeof(Page).GetField("_request", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reopened, HttpContext.Current.Request);
			type.GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reopened, new object[] { null, EventArgs.Empty });
			HttpContext.Current = null;

			Assert.Equal(report, this.database.Scalar("SELECT [PARAM_1] FROM [PORTAL_COMPONENTS] WHERE [ID] = @p0", dock));
			Assert.Equal(ReportServerUrl + "?/c.Support/Reports/Incidents%20by%20Status&rs:Command=Render&rc:Toolbar=false&rc:Parameters=false&Status=Closed&rs:ClearSession=true&rc:Stamp=1",
				Field<Microsoft.Reporting.WebForms.ReportViewer>(type, reopened, "ReportViewer1").ServerReport.RenderUrl(false, false, 1));
		}

		/// <summary>
		/// A dock's saved Boolean parameter whose value is False is a valid saved value, as True is: the
		/// dock keeps it and does not ask for its parameters again.
		/// </summary>
		[Fact]
		public void SavedBooleanParameterFalseIsKeptWithoutAskingAgain()
		{
			Type type = typeof(Fenvolia.Desktop.ComponentPages.ReportViewer);
			object page = Activator.CreateInstance(type);
			var closed = new Fenvolia.cSupport.ReportingService.ReportParameter { Name = "Closed", Type = Fenvolia.cSupport.ReportingService.ParameterTypeEnum.Boolean, Prompt = "Closed", PromptUser = true };

			var merged = (System.Collections.Hashtable)type.GetMethod("MergeParameters", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { new[] { closed }, new System.Collections.Hashtable { { "Closed", "False" } } });

			Assert.False((bool)type.GetField("_parametersChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page));
			Assert.Equal("False", merged["Closed"]);
		}

		/// <summary>
		/// A dock's saved list parameter whose values leave out the list's first item, which the
		/// built list selects: the list shows the saved values alone.
		/// </summary>
		[Fact]
		public void SavedListParameterIsShownWithOnlyItsSavedValuesSelected()
		{
			Type type = typeof(Fenvolia.Desktop.ComponentPages.ReportViewer);
			Page page = (Page)Activator.CreateInstance(type);
			PlaceHolder holder = new PlaceHolder { ID = "uxParametersHolder" };
			ListBox status = new ListBox { ID = "Status", SelectionMode = ListSelectionMode.Multiple };
			status.Items.AddRange(new[] { new ListItem("Open") { Selected = true }, new ListItem("Closed"), new ListItem("Resolved") });
			holder.Controls.Add(status);
			page.Controls.Add(holder);

			type.GetMethod("ApplyParametersToUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { new System.Collections.Hashtable { { "Status", "Closed\tResolved" } } });

			Assert.Equal(new[] { 1, 2 }, status.GetSelectedIndices());
		}

		/// <summary>The report page's title, the last part of the report's path, is shown as the text it is.</summary>
		[Fact]
		public void ReportTitleShowsTheReportsNameAsText()
		{
			Type type = typeof(Fenvolia.Desktop.UserControls.Reports.ReportViewer);
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			var viewer = new Fenvolia.Desktop.UserControls.Reports.ReportViewer { Page = new Page() };
			type.GetField("ReportViewer1", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, new Microsoft.Reporting.WebForms.ReportViewer());
			type.GetField("uxReportTitle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, new Label());
			HttpContext.Current = SignedIn("ItemPath=" + HttpUtility.UrlEncode("/c.Support/Reports/Open < 2 days"));
			typeof(Page).GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer.Page, HttpContext.Current);
			typeof(Page).GetField("_request", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer.Page, HttpContext.Current.Request);

			type.GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer, new object[] { null, EventArgs.Empty });
			HttpContext.Current = null;

			Assert.Equal("Open &lt; 2 days", Field<Label>(type, viewer, "uxReportTitle").Text);
		}

		private HttpContext SignedIn(string query)
		{
			HttpContext context = new HttpContext(new CapturedRequest("Desktop/ComponentPages/ReportViewer.aspx", query));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(this.database.AdministratorId.ToString()), new string[0]);
			return context;
		}

		/// <summary>The dock's page with its controls as its markup holds them (the parameters' holder on the page, where the page finds it).</summary>
		private static object NewDockPage(Type type, int dock)
		{
			Page page = (Page)Activator.CreateInstance(type);
			foreach (string control in new[] { "uxHidden_ReportPath", "uxTextBoxName", "uxtb_NewComponentRefresh", "uxDropDownList_Width", "uxddl_NewComponentHeight", "uxParametersHolder", "uxChooseParamsLabel", "uxLabel_Error", "uxPanelMessage", "uxpn_Parameters", "uxpn_ReportViewer", "uxlbtn_Parameters", "uxPanel_MainContent", "uxpn_Reports", "ReportViewer1", "uxRadComboBox_Queries", "uxButton_Configuration", "uxbtn_Oks", "uxHidden_PortalId" })
			{
				FieldInfo field = type.GetField(control, BindingFlags.Instance | BindingFlags.NonPublic);
				Control value = (Control)Activator.CreateInstance(field.FieldType);
				value.ID = control;
				field.SetValue(page, value);
				page.Controls.Add(value);
			}
			((DropDownList)type.GetField("uxddl_NewComponentHeight", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Items.AddRange(new[] { new ListItem("1"), new ListItem("2"), new ListItem("3") });
			((Telerik.Web.UI.RadComboBox)type.GetField("uxRadComboBox_Queries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Items.Add(new Telerik.Web.UI.RadComboBoxItem(string.Empty) { Selected = true });
			type.GetField("_queryTree", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, new Telerik.Web.UI.RadTreeView());
			type.GetField("id_Portal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, dock);
			return page;
		}

		private static T Field<T>(Type type, object page, string name)
		{
			return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
		}
	}
}
