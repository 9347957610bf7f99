using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// Jobs of the signed-in pages tried behind the licence check through the code they call: the
	/// vendor searches of the company and customer pickers, the work-item picker's date searches, a theme asked for by no name, the
	/// number a new service contract is saved with, the export of a view, the global settings saved
	/// and the print options of a headline.
	/// </summary>
	public class SearchContractExportPrintTests : IClassFixture<WebDatabase>
	{
		private readonly WebDatabase database;

		public SearchContractExportPrintTests(WebDatabase database)
		{
			this.database = database;
			// The application's virtual and physical paths, which the host gives ASP.NET before its requests.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>A request of the signed-in administrator, as the host and Global leave it for a page.</summary>
		private HttpContext SignIn(CapturedRequest request)
		{
			HttpContext context = new HttpContext(request);
			context.User = new GenericPrincipal(new GenericIdentity(this.database.AdministratorId.ToString(), "Forms"), new string[0]);
			HttpContext.Current = context;
			return context;
		}

		private HttpContext SignIn(string page)
		{
			return this.SignIn(new CapturedRequest(page, string.Empty));
		}

		/// <summary>The controls of a page or user control, made as its markup makes them.</summary>
		private static T WithControls<T>(T owner)
		{
			for (Type type = typeof(T); type != typeof(Control); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Control).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && field.FieldType.GetConstructor(Type.EmptyTypes) != null && field.GetValue(owner) == null)
					{
						field.SetValue(owner, Activator.CreateInstance(field.FieldType));
					}
				}
			}
			return owner;
		}

		private static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args.Length == 0 ? null : args);
		}

		private static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		[Fact]
		public void VendorSearchesOfTheCompanyAndCustomerPickersRun()
		{
			// IS_VENDOR is 0 or 1, as the company and customer pages save it.
			this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME], [IS_VENDOR]) VALUES ('Vendor Search Ltd', 1), ('Vendor Search Customers', 0)");
			this.database.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [IS_VENDOR]) VALUES ('Vera', 'Vendor', 1), ('Nora', 'Vendor', 0)");

			// As the pickers' data sources call them when only vendors are offered.
			var companies = CompanySelect.Select("Name", ((int)EntityQuery.SearchFilterCondition.StartsWith).ToString(), "Vendor Search", "Name", 10, 0, false, new List<EntityQuery.SearchFilter>(), true, false, 0);
			var customers = CustomerSelect.Select("LastName", ((int)EntityQuery.SearchFilterCondition.Is).ToString(), "Vendor", "LastName", 10, 0, false, new List<EntityQuery.SearchFilter>(), true, false);

			// The company picker asks for vendors, the customer picker for those that are not.
			Assert.Equal(new[] { "Vendor Search Ltd" }, companies.Cast<Company>().Select(c => c.Name));
			Assert.Equal(new[] { "Nora" }, customers.Cast<Customer>().Select(c => c.FirstName));
		}

		[Fact]
		public void WorkItemPickersDateSearchesAskForBeforeAfterAndTheChosenDay()
		{
			var picker = WithControls(new WorkItemSelect());
			picker.Page = new Page();
			// The search types that the picker offers for its CreatedDate column.
			Call(picker, "InitWorkItemSearchType", false, true);
			var types = Field<System.Web.UI.WebControls.DropDownList>(picker, "uxDropDownListWorkItemSearchType").Items;

			// As the picker's Select builds the filter from the chosen type and date.
			Func<string, string> where = text =>
			{
				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("CreatedDate", (EntityQuery.SearchFilterCondition)int.Parse(types.FindByText(text).Value), new DateTime(2026, 12, 10)));
				return string.Join(" ", query.GetResolvedWhereClause((name, alias) => "[DT]").Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
			};

			Assert.Equal("WHERE [DT] < '12/10/2026 00:00:00'", where("Before"));
			Assert.Equal("WHERE [DT] > '12/10/2026 00:00:00'", where("After"));
			Assert.Equal("WHERE [DT] >= '12/10/2026' AND [DT] < '12/11/2026'", where("Is"));
		}

		/// <summary>A priority search from a new picker, whose text box the priority column hides, lists the items of that priority.</summary>
		[Fact]
		public void WorkItemPickersPrioritySearchFromANewPickerListsItsItems()
		{
			string number = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
			this.database.Scalar("INSERT INTO INCIDENTS (ID_ASSIGNEE, ID_STATUS, PRIORITY, NUMBER, DT_CREATED, GUID) VALUES (@p0, 1, 3, @p1, GETDATE(), NEWID())", this.database.AdministratorId, number);
			var picker = WithControls(new WorkItemSelect());
			picker.Page = PageOf(new Page(), this.SignIn("Common/dialogs/SelectWorkItem.aspx"));
			picker.SearchSettingsCookieName = "WorkItemSearchSettings";

			// Priority chosen in the column list, then Search, as a user does in a new picker.
			Call(picker, "InitWorkItemSearchType", true, false);
			Call(picker, "uxButton_WorkItemSearch_Click", null, EventArgs.Empty);

			// As the grid's data source calls Select with the controls' values.
			var items = WorkItemSelect.uxObjectDataSource_WorkItems_Select("Priority", "4", Field<System.Web.UI.WebControls.TextBox>(picker, "uxTextBox_WorkItemSearch").Text, "3", "Number", 100, 0, false, "true", null, null,
				new List<EntityQuery.SearchFilter>(), EntityTypes.Incident, EntityTypes.Incident, false, false, false, false, false, 0, 0);
			Assert.Contains(number, items.Select(i => i.Number));
		}

		/// <summary>A new search with the search-within box offered but not ticked: the picker's next page lists that search's items.</summary>
		[Fact]
		public void WorkItemPickersNextPageOfASecondSearchListsItsItems()
		{
			string number = "W" + Guid.NewGuid().ToString("N").Substring(0, 8);
			this.database.Scalar("INSERT INTO INCIDENTS (ID_ASSIGNEE, ID_STATUS, PRIORITY, NUMBER, DT_CREATED, GUID) VALUES (@p0, 1, 3, @p1, GETDATE(), NEWID()), (@p0, 1, 3, 'Other', GETDATE(), NEWID())", this.database.AdministratorId, number);
			var picker = WithControls(new WorkItemSelect());
			Field<System.Web.UI.WebControls.CheckBox>(picker, "uxCheckBox_SearchWithinResults").Enabled = true;
			Field<System.Web.UI.WebControls.HiddenField>(picker, "uxHiddenField_FromSearchClick").Value = "true";
			Field<System.Web.UI.WebControls.TextBox>(picker, "uxTextBox_WorkItemSearch").Text = number;
			Func<string, List<IWorkItem>> select = click => WorkItemSelect.uxObjectDataSource_WorkItems_Select("Number", ((int)EntityQuery.SearchFilterCondition.Is).ToString(), number, null, "Number", 100, 0, false, click, null, null,
				picker.PreviousSearchFilters, EntityTypes.Incident, EntityTypes.Incident, false, false, false, false, false, 0, 0);

			// Search, the grid bound to what it found, then the next page.
			var grid = Field<Fenvolia.Web.UI.WebControls.FenvoliaGridView>(picker, "uxGridView_WorkItems");
			grid.DataSource = select("true").Select(i => i.Number).ToList();
			grid.DataBind();
			Call(picker, "HandleSearchWithinState");

			Assert.Equal(new[] { number }, select("false").Select(i => i.Number));
		}

		/// <summary>Show all in the company picker of a parent company counts the companies it lists: the parent and its child.</summary>
		[Fact]
		public void CompanyPickersShowAllWithinAParentCountsTheCompaniesItLists()
		{
			int parent = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME]) VALUES ('Parent Co'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME], [ID_PARENT]) VALUES ('Child Co', @p0), ('Other Co', NULL)", parent);
			string startsWith = ((int)EntityQuery.SearchFilterCondition.StartsWith).ToString();

			var listed = CompanySelect.Select("Name", startsWith, "*", "Name", 10, 0, false, new List<EntityQuery.SearchFilter>(), false, false, parent);

			Assert.Equal(2, listed.Count);
			Assert.Equal(2, CompanySelect.SelectCount("Name", startsWith, "*", false, new List<EntityQuery.SearchFilter>(), false, false, parent));
		}

		/// <summary>A drop-down custom field defined with no options shows only its "Select" item.</summary>
		[Fact]
		public void CustomDropDownDefinedWithoutOptionsShowsItsSelectItem()
		{
			var fields = new CustomFields();
			typeof(CustomFields).GetField("m_aryControls", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fields, new System.Collections.ArrayList());

			var list = (System.Web.UI.WebControls.DropDownList)Call(fields, "GetCustomFieldControl", "1", Fenvolia.cSupport.Data.Proxy.CustomFieldType.DROPDOWN, "", false, false, "", false);

			Assert.Equal(new[] { "Select" }, list.Items.Cast<System.Web.UI.WebControls.ListItem>().Select(i => i.Text));
		}

		[Fact]
		public void ThemeAskedForWithoutANameIsANewTheme()
		{
			var theme = new Fenvolia.cSupport.WebServices.EudThemeService().GetTheme(null);

			Assert.Equal(0, theme.Identifier);
			Assert.True(string.IsNullOrEmpty(theme.Name));
		}

		[Fact]
		public void NewServiceContractIsSavedWithTheNumberThePageGivesIt()
		{
			// Made before the request, as the host makes a page before it hands it the request.
			var page = WithControls(new Fenvolia.cSupport.Web.UI.ServiceContractPages.Default());
			this.SignIn("ServiceContract/Default.aspx");

			Call(page, "InitNewServiceContract");
			string number = Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_Number").Value;

			// As HandlePostBack copies the page's fields onto the new contract.
			ServiceContract contract = new ServiceContract();
			contract.Number = number;
			contract.Guid = new Guid(Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_Guid").Value);
			contract.Name = "Printer maintenance";
			contract.ContractType = (ServiceContractType)int.Parse(Field<System.Web.UI.WebControls.DropDownList>(page, "uxDropDownList_Type").SelectedValue);
			contract.Author = new SupportRepresentative(int.Parse(Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_AuthorId").Value));
			contract.CreatedDate = DateTime.Parse(Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_CreatedDate").Value);
			contract.DaysOpen = (WeekDays)(int)Call(page, "GetDaysEnabled");
			// And as SaveServiceContract stamps it.
			contract.ModifiedBy = contract.Author;
			contract.ModifiedDate = DateTime.Now;
			ServiceContractService.Save(contract, new List<DateTime>());

			Assert.False(string.IsNullOrEmpty(number));
			Assert.Equal(number, ServiceContractService.Get(contract.Identifier, new ServiceContractLoadSpan(true)).Number);
		}

		[Fact]
		public void ActiveContractOpenedByARepWithoutTheExpiredContractRoleCanBeSaved()
		{
			// A rep with the default roles, which hold no edit-expired role, while permissions are in force.
			int rep = Convert.ToInt32(this.database.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ola', 'Nord', 'onord'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [AUTHORIZATION_ROLES] ([ID_REP], [ROLES]) VALUES (@p0, @p1)", rep, mivaTix.Framework.Web.AuthorizationRoles.DefaultRoles.SerializeRoles());
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			FieldInfo permissions = typeof(Fenvolia.cSupport.Data.Proxy.Config.GlobalConfig).GetField("permissionsEnabled", BindingFlags.Instance | BindingFlags.NonPublic);
			object enabled = permissions.GetValue(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global);
			permissions.SetValue(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global, true);
			try
			{
				var page = WithControls(new Fenvolia.cSupport.Web.UI.ServiceContractPages.Default());
				this.SignIn("ServiceContract/Default.aspx").User = new GenericPrincipal(new GenericIdentity(rep.ToString(), "Forms"), new string[0]);
				// The contract's status as the page keeps it: the seeded Active.
				typeof(Fenvolia.cSupport.Web.UI.ServiceContractPages.Default).GetProperty("PreviousStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, ServiceContractStatusService.Get(1, new ServiceContractStatusLoadSpan(true)));

				Assert.True((bool)typeof(Fenvolia.cSupport.Web.UI.ServiceContractPages.Default).GetProperty("AllowEdit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page));
			}
			finally
			{
				permissions.SetValue(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global, enabled);
			}
		}

		/// <summary>
		/// A company added as a contract's internal or external contact, its row in the contacts grid
		/// (keyed as the markup keys the row selector) ticked: Delete takes it off the contacts.
		/// </summary>
		[Theory]
		[InlineData("Internal")]
		[InlineData("External")]
		public void CompanyContactTickedAndDeletedLeavesTheContractsContacts(string kind)
		{
			// The company's primary contact, whose number the name's link opens, of another number than the company's.
			int company = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME]) VALUES ('Contact Co'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME]) VALUES ('Pia', 'Primary'), ('Pia', 'Primary'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("UPDATE [COMPANIES] SET [ID_CUSTOMER] = @p0 WHERE [ID] = @p1", customer == company ? customer - 1 : customer, company);
			var page = WithControls(new Fenvolia.cSupport.Web.UI.ServiceContractPages.Default());
			this.SignIn("ServiceContract/Default.aspx");
			string markup = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../005_Fenvolia/web/ServiceContract/Default.aspx"));
			var grid = Field<Fenvolia.Web.UI.WebControls.FenvoliaGridView>(page, "uxGridView_" + kind + "Contacts");
			grid.RowSelectorDataKeyName = Regex.Match(markup, "ID=\"uxGridView_" + kind + "Contacts\"[^>]*RowSelectorDataKeyName=\"(\\w+)\"").Groups[1].Value;
			grid.AutoGenerateRowSelector = true;
			page.Controls.Add(grid);
			typeof(Control).GetMethod("OnInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });

			// Added as the company picker's answer adds it, and the grid bound from the page's data source.
			Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_NewCompany" + kind + "Contacts").Value = company.ToString();
			Call(page, "uxHiddenField_NewCompany" + kind + "Contacts_OnValueChanged", null, EventArgs.Empty);
			var selecting = new System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs(new System.Collections.Specialized.OrderedDictionary(), new DataSourceSelectArguments(), false);
			Call(page, "uxObjectDataSource_" + kind + "Contacts_Selecting", null, selecting);
			grid.DataSource = selecting.InputParameters[0];
			grid.DataBind();
			// Ticked, as the row selector reads a ticked box's key on the postback.
			grid.RowSelector.SelectedValues.Add(grid.Rows[0].Cells[0].Controls.OfType<System.Web.UI.WebControls.HiddenField>().Single().Value);

			Call(page, "uxLinkButton_Delete" + kind + "Contacts_Click", null, EventArgs.Empty);

			Assert.Equal(string.Empty, Field<System.Web.UI.WebControls.HiddenField>(page, "uxHiddenField_CurrentCompany" + kind + "Contacts").Value);
		}

		/// <summary>
		/// The export dialog for a request with a session, as the host makes it: its grid's events
		/// wired to the handlers that the dialog's markup names.
		/// </summary>
		private Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportView ExportView(CapturedRequest request)
		{
			var page = WithControls(new Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportView());
			HttpContext context = this.SignIn(request);
			HttpSessionStateContainer session = new HttpSessionStateContainer("export", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
			SessionStateUtility.AddHttpSessionStateToContext(context, session);
			string markup = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../005_Fenvolia/web/Desktop/dialogs/ExportView.aspx"));
			Func<string, string> handler = e => Regex.Match(markup, "On" + e + "=\"(\\w+)\"").Groups[1].Value;
			var grid = Field<Telerik.Web.UI.RadGrid>(page, "uxRadGrid_Results");
			page.Controls.Add(grid);
			grid.NeedDataSource += (Telerik.Web.UI.GridNeedDataSourceEventHandler)Delegate.CreateDelegate(typeof(Telerik.Web.UI.GridNeedDataSourceEventHandler), page, handler("NeedDataSource"));
			grid.ItemDataBound += (Telerik.Web.UI.GridItemEventHandler)Delegate.CreateDelegate(typeof(Telerik.Web.UI.GridItemEventHandler), page, handler("ItemDataBound"));
			return page;
		}

		[Fact]
		public void ViewExportedToCsvHoldsItsRows()
		{
			this.database.Scalar("INSERT INTO [HEADLINES] ([HEADLINE], [AUDIENCE]) VALUES ('Export one', 1), ('Export two', 1)");
			CapturedRequest request = new CapturedRequest("Desktop/dialogs/ExportView.aspx", string.Empty);
			var page = this.ExportView(request);
			HttpContext context = HttpContext.Current;

			// A view of the headlines, as QueryPicker saves one, and the settings the viewer's Export button leaves in the session.
			Query view = new Query(1);
			view.ViewName = "HEADLINES";
			view.DisplayName = "Headlines";
			view.RepGroupAccessTable = null;
			view.QueryDefinition = new QueryDefinition();
			view.QueryDefinition.Columns.Add(new QueryColumn { ColumnName = "HEADLINE", ColumnAlias = "HEADLINE", Caption = "Headline", DisplayOrder = 1, Width = "200px" });
			typeof(Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportView).GetField("_selectedQuery", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, view);
			var settings = new Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportSettings(view.Identifier);
			settings.Format = Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportSettings.FormatTypes.CSV;
			settings.RecordCount = 25;
			settings.PageSize = 25;
			settings.FilterExpression = "[HEADLINE] LIKE 'Export%'";
			context.Session["CurrentExportSettings"] = settings;

			// The export ends the response as it sends the file.
			Exception ended = Record.Exception(() => page.GetType().GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty }));
			context.Response.Flush();

			Assert.True("text/csv" == request.ContentType, ended?.ToString());
			Assert.Equal(new[] { "\"Headline\"", "\"Export one\"", "\"Export two\"" }, System.Text.Encoding.UTF8.GetString(request.Body.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None));
		}

		[Fact]
		public void ExportOpenedWithNothingToExportShowsAnEmptyGrid()
		{
			var page = this.ExportView(new CapturedRequest("Desktop/dialogs/ExportView.aspx", string.Empty));
			var grid = Field<Telerik.Web.UI.RadGrid>(page, "uxRadGrid_Results");

			// No export settings in the session: the grid binds itself as it does at PreRender.
			grid.Rebind();

			Assert.Empty(grid.Items);
		}

		[Fact]
		public void GlobalSettingsSavedKeepTheImageUploadsThatThePageDoesNotShow()
		{
			this.database.Scalar("UPDATE [CONFIG] SET [ALLOW_IMAGE_UPLOADS] = 1");
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			var page = WithControls(new Fenvolia.Desktop.TabbedPages.Configuration.Administration.GlobalConfiguration());
			foreach (FieldInfo toggle in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Fenvolia.Desktop.UserControls.Configuration.ToggleButton)))
			{
				WithControls((Fenvolia.Desktop.UserControls.Configuration.ToggleButton)toggle.GetValue(page));
			}
			this.SignIn("Desktop/TabbedPages/Configuration/Administration/GlobalConfiguration.aspx");
			// The depths offered, then the stored settings shown as the page first shows them.
			Field<System.Web.UI.WebControls.DropDownList>(page, "uxDropDownList_CategoryDepth").Items.AddRange(new[] { new System.Web.UI.WebControls.ListItem("1"), new System.Web.UI.WebControls.ListItem("2"), new System.Web.UI.WebControls.ListItem("3") });
			page.GetType().GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });

			page.GetType().GetMethod("uxButton_Submit_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });

			Assert.True(Convert.ToBoolean(this.database.Scalar("SELECT [ALLOW_IMAGE_UPLOADS] FROM [CONFIG]")));
		}

		[Fact]
		public void HeadlinePrintedWithTheMessageOptionShowsItsMessage()
		{
			int headline = Convert.ToInt32(this.database.Scalar("INSERT INTO [HEADLINES] ([HEADLINE], [DETAILS], [DT_EXPIRE], [AUDIENCE]) VALUES ('Mail is down', 'Since 9:00', '2030-01-01', 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.SignIn("Common/dialogs/Print.aspx");
			var control = WithControls(new PrintWorkItemControl());
			control.SourceEntryIdentifier = headline.ToString();
			// The value of the print dialog's "Headline Message" check box.
			control.SelectedOptions = PrintTypes.Headline.Message;

			Call(control, "LoadHeadlineFieldValues");

			Assert.Equal("Mail is down", Field<System.Web.UI.WebControls.Literal>(control, "txtHeadlineMessage").Text);
			Assert.True(string.IsNullOrEmpty(Field<System.Web.UI.WebControls.Literal>(control, "txtHeadlineDetails").Text));
		}

		/// <summary>An incident printed with its history before any audit entry is written shows its empty histories.</summary>
		[Fact]
		public void IncidentPrintedWithItsHistoryBeforeAnyAuditEntryShowsIt()
		{
			Incident incident = new Incident();
			incident.Number = "H" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var control = WithControls(new PrintWorkItemControl());

			// As LoadIncidentFieldValues calls it for the print's History option.
			control.GetType().GetMethod("LoadHistoryFieldValues", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Incident) }, null).Invoke(control, new object[] { incident });

			Assert.Equal(0, Field<Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid>(control, "idAuditHistory").DataSourceTable.Rows.Count);
		}

		/// <summary>The SLA statistics show a rep's name as text.</summary>
		[Fact]
		public void SlaStatisticsShowARepsNameAsText()
		{
			var data = new System.Data.DataSet();
			data.Tables.Add().Columns.AddRange(new[] { new System.Data.DataColumn("REP_NAME"), new System.Data.DataColumn("MINUTES"), new System.Data.DataColumn("STATUS") });
			data.Tables[0].Rows.Add("<b>x</b>", "90", "Open");
			var statistics = WithControls(new SlaStatistics());
			statistics.DataSource = data;

			Call(statistics, "RenderTimeAssignedToEachRep");

			StringWriter html = new StringWriter();
			Field<System.Web.UI.HtmlControls.HtmlTable>(statistics, "SLAStatTable").RenderControl(new HtmlTextWriter(html));
			Assert.Contains("&lt;b&gt;x&lt;/b&gt;", html.ToString());
		}

		/// <summary>
		/// A received mail printed: its body (HTML, the line breaks of a plain-text mail as &lt;br&gt;) shows its text and
		/// its lines, not its markup.
		/// </summary>
		[Fact]
		public void CorrespondencePrintedShowsTheBodysTextByLine()
		{
			int mail = Convert.ToInt32(this.database.Scalar("INSERT INTO [EMAIL_MESSAGE] ([DT_MESSAGE], [SUBJECT], [PRIORITY], [BODY], [FROM], [TYPE]) VALUES (GETDATE(), 'Printer', 1, 'Hello,<br>the <b>printer</b> is down.', 'Ann <ann@example.com>', 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var control = WithControls(new Fenvolia.cSupport.Web.UI.CorrespondencePages.UserControls.Print());
			HttpContext context = this.SignIn("Correspondence/dialogs/Print.aspx");
			// The rep's time zone, which the sent date is shown in, is kept in the session.
			SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("print", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			PageOf(new Page(), context).Controls.Add(control);
			control.SourceEntryIdentifier = mail.ToString();

			Call(control, "Load_Existing");

			Assert.Equal("Hello,<br />the printer is down.", Field<System.Web.UI.WebControls.Literal>(control, "txtMailBody").Text);
		}
	

		#region The view designer, the view link, the query viewer and the service request

		/// <summary>A queryable entity over the headlines, described as QueryBuilderProvider reads it.</summary>
		private void HeadlinesEntity()
		{
			this.database.Scalar("IF OBJECT_ID(N'[dbo].[QBT_Headlines]') IS NULL EXEC('CREATE VIEW [dbo].[QBT_Headlines] AS SELECT [ID], [HEADLINE] FROM [dbo].[HEADLINES]')");
			foreach (string[] property in new[] { new[] { "EntityName", "Test Headlines", null }, new[] { "Module", "12", null }, new[] { "RequiredFields", "ID", null }, new[] { "Caption", "Headline", "HEADLINE" }, new[] { "FilterType", "0", "HEADLINE" } })
			{
				this.database.Scalar("EXEC sp_addextendedproperty @name = @p0, @value = @p1, @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'VIEW', @level1name = N'QBT_Headlines', @level2type = @p2, @level2name = @p3",
					property[0], property[1], property[2] == null ? (object)DBNull.Value : "COLUMN", (object)property[2] ?? DBNull.Value);
			}
		}

		/// <summary>A list's items as the markup of a page or control lists them.</summary>
		private static void MarkupItems(string markupPath, System.Web.UI.WebControls.ListControl list, string id)
		{
			string markup = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../005_Fenvolia/web/", markupPath));
			foreach (Match item in Regex.Matches(Regex.Match(markup, "ID=\"" + id + "\".*?</asp:", RegexOptions.Singleline).Value, "<asp:ListItem Value=\"(\\w*)\" Text=\"(\\w*)\""))
			{
				list.Items.Add(new System.Web.UI.WebControls.ListItem(item.Groups[2].Value, item.Groups[1].Value));
			}
		}

		/// <summary>A page holding the request and response of the context, as the host's ProcessRequest gives them.</summary>
		private static T PageOf<T>(T page, HttpContext context) where T : Page
		{
			typeof(Page).GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, context);
			typeof(Page).GetField("_request", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, context.Request);
			typeof(Page).GetField("_response", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, context.Response);
			return page;
		}

		[Fact]
		public void ViewDesignedWithAFilterAndSavedGivesItsRows()
		{
			this.HeadlinesEntity();
			this.database.Scalar("INSERT INTO [HEADLINES] ([HEADLINE], [AUDIENCE]) VALUES ('Designer RCDN', 1), ('Other', 1)");
			HttpContext context = this.SignIn("Desktop/TabbedPages/QueryEngine/Design.aspx");
			var designer = WithControls(new Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Designer());
			designer.AppRelativeTemplateSourceDirectory = "~/Desktop/UserControls/QueryEngine/";
			PageOf(new Page(), context).Controls.Add(designer);
			MarkupItems("Desktop/UserControls/QueryEngine/Designer.ascx", Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_FilterCombination"), "uxDropDownList_FilterCombination");
			MarkupItems("Desktop/UserControls/QueryEngine/Designer.ascx", Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_SortDirection"), "uxDropDownList_SortDirection");
			Action<string> handle = name => designer.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(designer, new object[] { designer, EventArgs.Empty });
			handle("Page_Load");

			// The rep picks the entity, its column, a filter "contains RCDN", the sort and a name, and saves.
			var entities = Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_Entity");
			entities.SelectedValue = entities.Items.Cast<System.Web.UI.WebControls.ListItem>().Single(i => i.Text == "Test Headlines").Value;
			handle("uxDropDownList_Entity_SelectedIndexChanged");
			Field<System.Web.UI.WebControls.CheckBoxList>(designer, "uxCheckBoxList_Columns").Items.FindByText("Headline").Selected = true;
			Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_FilterCondition").SelectedValue = ((int)QueryFilter.FilterConditions.Contains).ToString();
			Field<System.Web.UI.WebControls.TextBox>(designer, "uxTextBox_FilterValue1").Text = "RCDN";
			handle("uxLinkButton_AddFilter_Click");
			Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_SortColumn").SelectedValue = "t0HEADLINE";
			Field<System.Web.UI.WebControls.TextBox>(designer, "uxTextBox_Name").Text = "Designed headlines";
			handle("uxButton_Save_Click");

			Query view = QueryService.Get(int.Parse(Field<System.Web.UI.WebControls.HiddenField>(designer, "uxHiddenField_QueryId").Value), new QueryLoadSpan(true));
			System.Data.DataTable rows = QueryResultsService.GetQueryResults(view, 0, 10, "[t0HEADLINE]", string.Empty);
			Assert.Equal(new[] { "Designed headlines", "QBT_Headlines" }, new[] { view.DisplayName, view.BaseViewName });
			Assert.Equal(new[] { "Designer RCDN" }, rows.Rows.Cast<System.Data.DataRow>().Select(r => r["t0HEADLINE"].ToString()));
		}

		[Fact]
		public void DesignedViewsQuickSearchFindsItsRows()
		{
			this.database.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [PRIORITY], [DT_CREATED]) VALUES ('Quick RCDN', 7, '20200101'), ('Quick RCDN', 3, '20200101')");
			HttpContext context = this.SignIn("Desktop/TabbedPages/QueryEngine/Design.aspx");
			var designer = WithControls(new Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Designer());
			designer.AppRelativeTemplateSourceDirectory = "~/Desktop/UserControls/QueryEngine/";
			PageOf(new Page(), context).Controls.Add(designer);
			Call(designer, "Page_Load", designer, EventArgs.Empty);

			// The rep designs a view of the incidents (whose quick search field is Number) with a number and a date column; the view tab's search box searches it for a word and a number.
			var entities = Field<System.Web.UI.WebControls.DropDownList>(designer, "uxDropDownList_Entity");
			entities.SelectedValue = entities.Items.Cast<System.Web.UI.WebControls.ListItem>().Single(i => i.Text == "Incidents").Value;
			Call(designer, "uxDropDownList_Entity_SelectedIndexChanged", designer, EventArgs.Empty);
			Field<System.Web.UI.WebControls.CheckBoxList>(designer, "uxCheckBoxList_Columns").Items.FindByText("Priority").Selected = true;
			Field<System.Web.UI.WebControls.CheckBoxList>(designer, "uxCheckBoxList_Columns").Items.FindByText("Created Date").Selected = true;
			Field<System.Web.UI.WebControls.TextBox>(designer, "uxTextBox_Name").Text = "Searched incidents";
			Call(designer, "uxButton_Save_Click", designer, EventArgs.Empty);
			var viewer = WithControls(new Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Viewer());
			viewer.SelectedQuery = QueryService.Get(int.Parse(Field<System.Web.UI.WebControls.HiddenField>(designer, "uxHiddenField_QueryId").Value), new QueryLoadSpan(true));
			viewer.QuickSearches.AddRange(new[] { "RCDN", "7" });

			Assert.Equal(1, QueryResultsService.GetQueryRowCount(viewer.SelectedQuery, (string)Call(viewer, "GetFilterExpression", new object[] { null })));
		}

		[Fact]
		public void ViewLinkShowsTheViewsRowsAndKeepsItsRecordCount()
		{
			this.HeadlinesEntity();
			this.database.Scalar("INSERT INTO [HEADLINES] ([HEADLINE], [AUDIENCE]) VALUES ('Linked one', 1), ('Linked two', 1)");
			HttpContext context = this.SignIn(new CapturedRequest("View/view.aspx", string.Empty));

			// A flat view of the headlines, saved as the designer saves one.
			Query view = new Query { ViewName = "QBT_LinkedHeadlines", BaseViewName = "QBT_Headlines", DisplayName = "Linked headlines", Module = QueryEngineModule.Headlines, Enabled = true, ModifiedDate = DateTime.Now };
			view.Author = CurrentRepProxyService.SupportRepresentative;
			view.QueryDefinition.Columns.Add(new QueryColumn { ColumnName = "HEADLINE", Caption = "Headline", DisplayOrder = 1, SortOrder = 1, SortDirection = QueryColumn.ColumnSortDirection.Ascending, Filters = { new StringQueryFilter(QueryFilter.FilterConditions.StartsWith, QueryFilter.FilterCombinationTypes.And) { Value1 = "Linked" } } });
			view.QueryDefinition.Columns.Add(new QueryColumn { ColumnName = "ID", ColumnAlias = "ID", Required = true });
			view.Query = view.QueryDefinition.Serialize();
			QueryBuilderService.SaveView(view);
			QueryService.Save(view);

			// The page that View/view.aspx's markup names, opened by the link with the view's key; its viewer's grid wired as Viewer.ascx wires it.
			string markup = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../005_Fenvolia/web/View/view.aspx"));
			context = this.SignIn(new CapturedRequest("View/view.aspx", "Key=" + view.Identifier));
			Assert.Equal(typeof(Fenvolia.Desktop.ComponentPages.QueryViewer).FullName, Regex.Match(markup, "Inherits=\"([\\w.]+)\"").Groups[1].Value);
			var page = PageOf(WithControls(new Fenvolia.Desktop.ComponentPages.QueryViewer()), context);
			var viewer = WithControls(Field<Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Viewer>(page, "uxQueryEngine_Viewer"));
			viewer.AppRelativeTemplateSourceDirectory = "~/Desktop/UserControls/QueryEngine/";
			page.Controls.Add(viewer);
			var grid = Field<Telerik.Web.UI.RadGrid>(viewer, "uxRadGrid_Results");
			grid.AppRelativeTemplateSourceDirectory = viewer.AppRelativeTemplateSourceDirectory;
			viewer.Controls.Add(grid);
			string viewerMarkup = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../005_Fenvolia/web/Desktop/UserControls/QueryEngine/Viewer.ascx"));
			Func<string, string> handler = e => Regex.Match(viewerMarkup, "uxRadGrid_Results[^>]* On" + e + "=\"(\\w+)\"").Groups[1].Value;
			grid.NeedDataSource += (Telerik.Web.UI.GridNeedDataSourceEventHandler)Delegate.CreateDelegate(typeof(Telerik.Web.UI.GridNeedDataSourceEventHandler), viewer, handler("NeedDataSource"));
			grid.ItemDataBound += (Telerik.Web.UI.GridItemEventHandler)Delegate.CreateDelegate(typeof(Telerik.Web.UI.GridItemEventHandler), viewer, handler("ItemDataBound"));
			page.GetType().GetMethod("Page_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });

			grid.Rebind();

			Assert.Equal(new[] { "Linked one", "Linked two" }, grid.Items.Cast<Telerik.Web.UI.GridDataItem>().Select(i => Regex.Replace(i.Cells[i.Cells.Count - 1].Text, "<[^>]+>", string.Empty)));
			Assert.Equal("2", Field<System.Web.UI.WebControls.HiddenField>(viewer, "uxHiddenField_TotalRecordCount").Value);
		}

		[Fact]
		public void ServiceRequestOrderedForTheCustomerMakesTheEntrysChange()
		{
			object customer = this.database.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME]) VALUES ('Request', 'Customer'); SELECT CAST(SCOPE_IDENTITY() AS int)");
			object mapping = this.database.Scalar("INSERT INTO [URGENCY_IMPACT_MAPPING] ([PRIORITY]) VALUES (1); SELECT CAST(SCOPE_IDENTITY() AS int)");
			object template = this.database.Scalar("INSERT INTO [CHANGE_TEMPLATES] ([NAME], [DESCRIPTION], [ID_DEFAULT_MAPPING], [ID_STATUS]) VALUES ('Laptop', 'Set up a laptop', @p0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", mapping);
			object catalog = this.database.Scalar("INSERT INTO [SERVICE_CATALOGS] ([NAME], [POSITION]) VALUES ('Hardware', 1); SELECT CAST(SCOPE_IDENTITY() AS int)");
			object entry = this.database.Scalar("INSERT INTO [SERVICE_CATALOG_ENTRIES] ([NAME], [REQUIRED], [ASSOCIATED_COST], [POSITION], [ID_CHANGE_TEMPLATE], [ID_SERVICE_CATALOG]) VALUES ('New laptop', 0, 25, 1, @p0, @p1); SELECT CAST(SCOPE_IDENTITY() AS int)", template, catalog);
			this.database.Scalar("INSERT INTO [SERVICE_CATALOG_ENTRIES] ([NAME], [REQUIRED], [ASSOCIATED_COST], [POSITION], [ID_SERVICE_CATALOG], [ID_PARENT]) VALUES ('Docking station', 0, 0, 1, @p0, @p1)", catalog, entry);

			// As the tab menu opens it once a customer and an entry are chosen; the rep ticks the sub-service too and orders.
			HttpContext context = this.SignIn(new CapturedRequest("ServiceRequest/Default.aspx", string.Format("CustomerID={0}&ServiceID={1}&ServiceRequestID={2}", customer, catalog, entry)));
			var page = PageOf(WithControls(new Fenvolia.cSupport.Web.UI.ServiceRequestPages.Default()), context);
			Call(page, "Page_Load", page, EventArgs.Empty);
			var services = Field<System.Web.UI.WebControls.CheckBoxList>(page, "uxCheckBoxList_Services");
			services.Items[1].Selected = true;
			Call(page, "uxButton_Order_Click", page, EventArgs.Empty);

			Assert.Equal(new[] { true, true }, services.Items.Cast<System.Web.UI.WebControls.ListItem>().Select(i => i.Selected));
			Assert.Equal("Set up a laptop", this.database.Scalar("SELECT [DESCRIPTION] FROM [CHANGES] WHERE [ID_CUSTOMER] = @p0", customer));
			Assert.StartsWith("Change ", Field<System.Web.UI.WebControls.BulletedList>(page, "uxBulletedList_Results").Items[0].Text);
		}

		#endregion
	}
}
