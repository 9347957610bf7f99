/*
 * Integration tests against the databases the shared ProcedureTests.Databases fixture creates.
 * Each data test inserts the rows it needs with plain SQL, calls the service or proxy method that
 * a page calls, and checks the outcome through the returned object or a second query. Scalar and
 * NewId run all the raw SQL with positional parameters, and Tag adds a short random suffix so that
 * names and numbers from repeated runs and other tests don't clash. Some tests change seeded
 * state, such as the default agreement, and restore it for later tests. The last tests read no
 * data: they scan the source tree and the embedded create scripts and compare the procedures,
 * parameters and columns the code uses with what the scripts define.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	/// <summary>
	/// Jobs that need a column, a row or a procedure of the setup's scripts, through the services
	/// that the pages call, on the databases the setup creates; and the scripts against what the
	/// code names.
	/// </summary>
	public class DatabaseSchemaJobsTests : IClassFixture<ProcedureTests.Databases>
	{
		/// <summary>
		/// xUnit creates the fixture once for the class and disposes it after the class's tests;
		/// the constructor takes it only to request it, and keeps no reference.
		/// </summary>
		public DatabaseSchemaJobsTests(ProcedureTests.Databases databases)
		{
		}

		/// <summary>
		/// This is read once from the test configuration, and every helper and the column test open
		/// their own connections with it.
		/// </summary>
		private static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString;

		/// <summary>Runs the statement in cSupport with @p0, @p1 ... and returns the first column of its first row.</summary>
		private static object Scalar(string sql, params object[] args)
		{
			// Each call opens a new connection and disposes it on return, so each statement
			// commits on its own and no transaction is shared between calls.
			using (SqlConnection connection = new SqlConnection(ConnectionString))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				for (int i = 0; i < args.Length; i++)
				{
					// Arguments are bound by position as @p0, @p1 and so on, with the SQL type
					// inferred from each value, so the SQL text must use these names.
					command.Parameters.AddWithValue("@p" + i, args[i]);
				}
				connection.Open();
				// Returns the first column of the first row of the first result set, or null when
				// the batch returns no rows.
				return command.ExecuteScalar();
			}
		}

		private static int NewId(string sql, params object[] args)
		{
			// The insert returns no result set, so the appended SELECT gives the first result, the
			// new identity; it comes back as a decimal, which is why it is converted.
			return Convert.ToInt32(Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		private static string Tag()
		{
			// The first eight hex digits of a new GUID, enough to keep one run's names apart from
			// another's.
			return Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		[Fact]
		public void A_change_a_purchase_and_a_service_contract_open_with_their_full_load_spans()
		{
			string tag = Tag();
			int change = NewId("INSERT INTO CHANGES (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "C" + tag);
			// The custom field row uses field 1 and must load back through the change's full load
			// span with its data unchanged.
			Scalar("INSERT INTO CHANGE_CUSTOM_FIELDS (ID_FIELD, ID_CHANGE, DATA) VALUES (1, @p0, N'kept')", change);
			Change opened = ChangeService.Get(change, new ChangeLoadSpan(true));
			Assert.Equal("kept", opened.CustomFields[0].Value);

			int jobFunction = NewId("INSERT INTO JOB_FUNCTIONS (NAME) VALUES (@p0)", "Buyer " + tag);
			int purchase = NewId("INSERT INTO PURCHASES (NUMBER, DT_CREATED, ID_JOB_FUNCTION) VALUES (@p0, GETDATE(), @p1)", "P" + tag, jobFunction);
			// The purchase's job function comes back as a linked object whose identifier matches
			// the inserted one.
			Assert.Equal(jobFunction, PurchaseService.Get(purchase, new PurchaseLoadSpan(true)).JobFunction.Identifier);

			int contract = NewId("INSERT INTO SERVICE_CONTRACTS (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "S" + tag);
			// A block date written as a DateTime must read back as a value that converts to the
			// same date.
			Scalar("INSERT INTO SERVICE_CONTRACT_BLOCK_DATES (ID_SERVICE_CONTRACT, DATE) VALUES (@p0, @p1)", contract, new DateTime(2026, 12, 24));
			ServiceContract read = ServiceContractService.Get(contract, new ServiceContractLoadSpan(true));
			Assert.Equal(new DateTime(2026, 12, 24), Convert.ToDateTime(read.BlockedDates[0]));
		}

		[Fact]
		public void An_incidents_assets_are_listed_with_the_units_it_uses()
		{
			string tag = Tag();
			int incident = NewId("INSERT INTO INCIDENTS (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "I" + tag);
			int asset = NewId("INSERT INTO ASSET (NAME) VALUES (@p0)", "Toner " + tag);
			// A unit count of 2.5 checks that the column keeps its fraction and comes back as a
			// decimal.
			Scalar("INSERT INTO INCIDENT_ASSETS (ID_INCIDENT, ID_ASSET, UNIT_COUNT) VALUES (@p0, @p1, 2.5)", incident, asset);
			AssetLoadSpan span = new AssetLoadSpan();
			span.Name.Load = true;

			// The incident is passed by identifier with an empty load span, and Single fails if
			// the asset is listed twice or not at all.
			Asset used = AssetCollectionService.GetAssetsForWorkItem(new Incident(incident, new IncidentLoadSpan(false)), span).Cast<Asset>().Single();

			Assert.Equal(2.5m, used.WorkItemItemCount);
		}

		[Fact]
		public void The_images_page_opens_the_root_folder()
		{
			ImageDataLoadSpan span = new ImageDataLoadSpan(true);
			span.Name.Load = true;
			span.IsDirectory.Load = true;

			// ID 1 is the root of the seeded image tree.
			ImageData root = ImageDataService.Get(1, span);

			Assert.Equal("Images", root.Name);
			Assert.True(root.IsDirectory);
		}

		[Fact]
		public void The_rep_page_offers_the_seeded_groups()
		{
			// The groups are read as the rep page reads them, and only their names are compared.
			List<string> names = GroupCollectionService.GetSupportRepGroups(new GroupLoadSpan(true)).Cast<Fenvolia.cSupport.Entities.Group>().Select(g => g.Name).ToList();

			Assert.Contains("Administrators", names);
			Assert.Contains("Support", names);
		}

		[Fact]
		public void A_category_with_a_child_is_deleted_with_its_child()
		{
			string tag = Tag();
			// The parent is inserted as having one child, and the child points back to it through
			// ID_PARENT.
			int parent = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (0, 1, 1, @p0, 0)", "Top " + tag);
			int child = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (@p0, 2, 0, @p1, 0)", parent, "Below " + tag);

			// Deleting the loaded parent must remove both rows, not just mark them.
			CategoryService.Delete(CategoryService.Get(parent, new CategoryLoadSpan(true)));

			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM CATEGORIES WHERE ID IN (@p0, @p1)", parent, child)));
		}

		[Fact]
		public void An_end_user_desktop_loads_as_the_designer_loads_it()
		{
			// The first seeded end-user desktop by ID; the next two desktop tests pick the same
			// one.
			int eud = Convert.ToInt32(Scalar("SELECT TOP 1 ID FROM CONFIG_EUD ORDER BY ID"));
			// An extra status row for the desktop, so its list of statuses to show has content
			// when it loads.
			Scalar("INSERT INTO EUD_INCIDENT_STATUSES_TO_DISPLAY (ID_STATUS, ID_CONFIG_EUD) VALUES (1, @p0)", eud);

			Fenvolia.cSupport.DomainObjects.EndUserDesktop desktop = EndUserDesktopService.Get(eud);

			Assert.Equal(eud, desktop.Identifier);
			// GetAll must return the same desktop among the others.
			Assert.Contains(EndUserDesktopService.GetAll().Cast<Fenvolia.cSupport.DomainObjects.EndUserDesktop>(), d => d.Identifier == eud);
		}

		[Fact]
		public void The_seeded_end_user_desktop_is_saved_by_its_designer_at_the_url_the_first_run_wizard_gives_it()
		{
			Fenvolia.cSupport.DomainObjects.EndUserDesktop desktop = EndUserDesktopService.Get(Convert.ToInt32(Scalar("SELECT TOP 1 ID FROM CONFIG_EUD ORDER BY ID")));

			// Saving fills in the URL, and the expected value is built from the machine name in
			// lower case.
			EndUserDesktopService.Save(desktop);

			Assert.Equal(string.Format("http://{0}/User", Environment.MachineName.ToLower()), desktop.Features.URL);
		}

		[Fact]
		public void The_theme_builder_finds_the_theme_of_the_seeded_end_user_desktop()
		{
			Fenvolia.cSupport.DomainObjects.EndUserDesktop desktop = EndUserDesktopService.Get(Convert.ToInt32(Scalar("SELECT TOP 1 ID FROM CONFIG_EUD ORDER BY ID")));
			EntityQuery query = new EntityQuery();
			// Themes are filtered by the exact name that the desktop names.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Name", EntityQuery.SearchFilterCondition.Is, desktop.Features.Theme));

			Assert.Equal("TEMPLATE", desktop.Features.Theme);
			// Exactly one theme must match the seeded name.
			Assert.Equal(1, EudThemeCollectionService.Get(query, new EudThemeLoadSpan(true)).Count);
		}

		[Fact]
		public void The_approver_picker_lists_the_reps()
		{
			using (Fenvolia.cSupport.Data.Proxy.RepProxyService reps = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
			{
				// Rep 1 must be among the rows of the REPS table in the display data set.
				Assert.Contains(reps.GetAllRepsForDisplay().Tables["REPS"].Rows.Cast<System.Data.DataRow>(), row => Convert.ToInt32(row["ID"]) == 1);
			}
		}

		[Fact]
		public void The_service_catalog_lists_the_workflow_template_that_a_definition_names_first()
		{
			string tag = Tag();
			// Two workflow templates are inserted, and only the one named first in a definition
			// should be listed.
			int first = NewId("INSERT INTO CHANGE_TEMPLATES (NAME, IS_WORKFLOW_TEMPLATE) VALUES (@p0, 1)", "First " + tag);
			int later = NewId("INSERT INTO CHANGE_TEMPLATES (NAME, IS_WORKFLOW_TEMPLATE) VALUES (@p0, 1)", "Later " + tag);
			ChangeWorkflowHierarchy workflow = new ChangeWorkflowHierarchy();
			workflow.Items.Add(new WorkflowItem { Name = "Order", TemplateId = first });
			workflow.Items.Add(new WorkflowItem { Name = "Install", TemplateId = later });
			// The second definition is an empty hierarchy that names no template, so the listing
			// must cope with it.
			Scalar("INSERT INTO CHANGE_WORKFLOW_DEFINITIONS (WORKFLOW) VALUES (@p0); INSERT INTO CHANGE_WORKFLOW_DEFINITIONS (WORKFLOW) VALUES (N'<ChangeWorkflowHierarchy />')", workflow.Serialize());

			// As ServiceCatalogPage loads its change template list when change management is on.
			ChangeTemplateLoadSpan loadSpan = new ChangeTemplateLoadSpan();
			loadSpan.Name.Load = true;
			List<string> names = ChangeTemplateCollectionService.GetWorkflowTemplates(loadSpan).Cast<ChangeTemplate>().Select(t => t.Name).ToList();

			Assert.Contains("First " + tag, names);
			Assert.DoesNotContain("Later " + tag, names);
		}

		[Fact]
		public void The_view_designer_offers_an_entity_per_module_with_its_columns_also_to_reps_who_are_not_administrators()
		{
			// As Designer.ascx reads them: "view:Module:PendingDeletionColumn:RepGroupAccessTable:RequiredFeature", the captions and the custom view's columns.
			List<string> entities = QueryBuilderService.GetQueryableEntities(false).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["ViewName"]).ToList();

			// Each entry joins view, module number, pending-deletion column, access table and
			// required feature with colons, so empty parts leave adjacent colons, as in the
			// incidents entry.
			Assert.Contains("QE_INCIDENTS:1:::", entities);
			Assert.Contains("QE_CUSTOMERS:2:PendingDeletion::", entities);
			Assert.Contains("QE_KNOWLEDGE_ENTRIES:13::QE_KNOWLEDGE_ENTRY_GROUPS:", entities);
			// The incidents view's CreatedDate caption row must carry filter type 2.
			Assert.Contains(QueryBuilderService.GetCaptionsForView("QE_INCIDENTS").Rows.Cast<System.Data.DataRow>(), r => (string)r["Column"] == "CreatedDate" && r["FilterType"].ToString() == "2");
			// The custom view builder must report CreatedDate of the incidents view as a datetime
			// column.
			Assert.Contains(QueryBuilderService.GetColumnsForCustomViewBuilder("QE_INCIDENTS").Rows.Cast<System.Data.DataRow>(), r => (string)r["Column"] == "CreatedDate" && (string)r["DataType"] == "datetime");
		}

		[Fact]
		public void A_view_made_the_default_of_a_reps_dashboard_is_kept_there()
		{
			// A view-tab dashboard authored by rep 1 is first linked to the rep, so that a
			// REP_DASHBOARDS row exists for the default query to go into.
			int dashboard = NewId("INSERT INTO DASHBOARDS (NAME, TEAM_DASHBOARD, IS_VIEW_TAB, IS_DEFAULT, ID_AUTHOR) VALUES (@p0, 0, 1, 0, 1)", "View " + Tag());
			SupportRepresentativeService.SaveAssociatedDashboard(new SupportRepresentative(1), new NewDashboard(dashboard));

			// The test inserts no query 42; only its ID is read back from the rep's dashboard
			// link.
			QueryService.SetDefaultQueryForRepDashboard(new Query(42), new NewDashboard(dashboard), new SupportRepresentative(1));

			Assert.Equal(42, Convert.ToInt32(Scalar("SELECT ID_QUERY FROM REP_DASHBOARDS WHERE ID_REP = 1 AND ID_DASHBOARD = @p0", dashboard)));
		}

		[Fact]
		public void A_new_change_or_problem_takes_the_seeded_default_mapping_change_type_and_agreement()
		{
			// As UrgencyImpactPrioritySelect reads the default mappings, the change page its default type, and the change notifications the agreement.
			UrgencyImpactMapping mapping = UrgencyImpactMappingService.Get(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DefaultMapping.Identifier, new UrgencyImpactMappingLoadSpan(true));

			// The change default mapping must have Medium priority, and problems and incidents
			// must point at the same mapping.
			Assert.Equal(IncidentPriority.Medium, (int)mapping.Priority);
			Assert.Equal(mapping.Identifier, Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Problem.DefaultMapping.Identifier);
			Assert.Equal(mapping.Identifier, Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Identifier);
			// The default change type's label and the default agreement's name both come from the
			// seeded rows.
			Assert.Equal("Normal", CustomChangeTypeService.Get(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DefaultChangeType.Identifier, new CustomChangeTypeLoadSpan(true)).Label);
			Assert.Equal("Default", ServiceLevelAgreementService.Get(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DefaultSla.Identifier, new ServiceLevelAgreementLoadSpan(true)).Name);
		}

		[Fact]
		public void A_change_and_a_problem_close_their_related_incidents_with_the_seeded_closed_status()
		{
			// The status ChangeService.CloseAssociatedIncidents gives each related incident, from the change's or the problem's settings.
			foreach (int closure in new[] { Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.IncidentClosureStatus.Identifier, Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Problem.IncidentClosureStatus.Identifier })
			{
				// The change and the problem closure settings must each point at a seeded status
				// labelled Closed whose type is Closed.
				IncidentStatus status = IncidentStatusService.Get(closure, new IncidentStatusLoadSpan(true));
				Assert.Equal("Closed", status.Label);
				Assert.True(status.Type == IncidentStatusTypes.Closed);
			}
		}

		[Fact]
		public void A_location_opens_with_its_members_and_the_other_reps_by_name()
		{
			int location = NewId("INSERT INTO LOCATIONS (LOCATION_NAME, PENDING_DELETION) VALUES (@p0, 0)", "Branch " + Tag());
			// Rep 1 is made a member, so it must show by full name among the members and be absent
			// from the non-members.
			Scalar("INSERT INTO LOCATION_MEMBERS (ID_LOCATION, ID_REP) VALUES (@p0, 1)", location);

			using (Fenvolia.cSupport.Data.Proxy.LocationProxyService locations = new Fenvolia.cSupport.Data.Proxy.LocationProxyService())
			{
				Assert.Equal("c.Support Administrator", locations.GetLocationMembers(location).Tables[0].Rows.Cast<System.Data.DataRow>().Single(r => Convert.ToInt32(r["ID"]) == 1)["FULL_NAME"]);
				Assert.DoesNotContain(locations.GetLocationNonMembers(location).Tables[0].Rows.Cast<System.Data.DataRow>(), r => Convert.ToInt32(r["ID"]) == 1);
			}
		}

		[Fact]
		public void The_default_support_center_stays_and_another_is_deleted()
		{
			// A new non-default center; the default is the seeded row with IS_DEFAULT 1.
			int center = NewId("INSERT INTO SUPPORT_CENTERS (SUPPORT_CENTER_NAME, IS_DEFAULT) VALUES (@p0, 0)", "Night " + Tag());

			using (Fenvolia.cSupport.Data.Proxy.SupportCenterProxyService centers = new Fenvolia.cSupport.Data.Proxy.SupportCenterProxyService())
			{
				// Deleting the default center raises a constraint exception and leaves it in
				// place, while the new center is deleted.
				Assert.Throws<Fenvolia.cSupport.Data.Proxy.ConfigConstraintException>(() => centers.Delete(Convert.ToInt32(Scalar("SELECT ID FROM SUPPORT_CENTERS WHERE IS_DEFAULT = 1"))));
				centers.Delete(center);
			}

			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SUPPORT_CENTERS WHERE ID = @p0", center)));
		}

		[Fact]
		public void A_deleted_tab_goes_with_its_reps_groups_and_components_and_the_reps_tabs_still_load()
		{
			// As the tab menu's Delete: a tab that rep 1 added and a group had, with a rep with access and a component.
			int dashboard = NewId("INSERT INTO DASHBOARDS (NAME, TEAM_DASHBOARD, IS_VIEW_TAB, IS_DEFAULT, ID_AUTHOR) VALUES (@p0, 1, 0, 0, 1)", "Tab " + Tag());
			// A component owned by rep 1, tied to the dashboard below, so that the delete has to
			// clear that link as well.
			int component = NewId("INSERT INTO PORTAL_COMPONENTS (ID_REP, TYPE) VALUES (1, 1)");
			SupportRepresentativeService.SaveAssociatedDashboard(new SupportRepresentative(1), new NewDashboard(dashboard));
			// The group link uses the lowest group ID, whichever group that is.
			Scalar("INSERT INTO GROUP_DASHBOARDS (ID_GROUP, ID_DASHBOARD) SELECT MIN(ID), @p0 FROM GROUPS", dashboard);
			Scalar("INSERT INTO REP_ACCESS_DASHBOARDS (ID_REP, ID_DASHBOARD) VALUES (1, @p0)", dashboard);
			Scalar("INSERT INTO DASHBOARD_COMPONENTS (ID_DASHBOARD, ID_COMPONENT) VALUES (@p0, @p1)", dashboard, component);

			// One delete must clear all four link tables for the dashboard.
			NewDashboardService.Delete(new NewDashboard(dashboard));

			// The four counts are summed, so one assertion covers every link table.
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM REP_DASHBOARDS WHERE ID_DASHBOARD = @p0) + (SELECT COUNT(*) FROM GROUP_DASHBOARDS WHERE ID_DASHBOARD = @p0)"
				+ " + (SELECT COUNT(*) FROM REP_ACCESS_DASHBOARDS WHERE ID_DASHBOARD = @p0) + (SELECT COUNT(*) FROM DASHBOARD_COMPONENTS WHERE ID_DASHBOARD = @p0)", dashboard)));
			// As TabMenu.BuildTabs reads the rep's tabs.
			SupportRepresentativeLoadSpan span = new SupportRepresentativeLoadSpan(false);
			span.Dashboards.Load = true;
			// Each tab that remains must still load its list of reps with access after the delete.
			foreach (NewDashboard tab in SupportRepresentativeService.Get(1, span).Dashboards)
			{
				Assert.NotNull(tab.SupportRepresentativesWithAccess);
			}
		}

		[Fact]
		public void An_agreement_that_an_incident_used_is_refused_and_kept_and_an_unused_one_is_deleted()
		{
			// Two fresh agreements are inserted, and only the first gets a use.
			int used = NewId("INSERT INTO SLA (SLA_NAME, SLA_IS_DEFAULT, PENDING_DELETION) VALUES (@p0, 0, 0)", "Used " + Tag());
			int unused = NewId("INSERT INTO SLA (SLA_NAME, SLA_IS_DEFAULT, PENDING_DELETION) VALUES (@p0, 0, 0)", "Unused " + Tag());
			// The incident's SLA history, as the effective SLA dialog reads it.
			Scalar("INSERT INTO SLA_MATRIX (ID_INCIDENT, SLA_ID) VALUES (0, @p0)", used);

			using (Fenvolia.cSupport.Data.Proxy.SLAProxyService proxy = new Fenvolia.cSupport.Data.Proxy.SLAProxyService())
			{
				// The used agreement is refused with a constraint exception, and the unused one is
				// deleted without one.
				Assert.Throws<Fenvolia.Exceptions.FenvoliaConstraintException>(() => proxy.DeleteSLA(used));
				proxy.DeleteSLA(unused);
			}

			// Exactly one of the two rows remains, and it is the used one.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SLA WHERE ID IN (@p0, @p1)", used, unused)));
			Assert.Equal(used, Convert.ToInt32(Scalar("SELECT ID FROM SLA WHERE ID IN (@p0, @p1)", used, unused)));
		}

		[Fact]
		public void Each_guarded_delete_keeps_a_record_in_use_and_deletes_an_unused_one()
		{
			// The record, what uses it, and the delete that its page or service calls (a refusal, or its service's PENDING_DELETION mark, keeps it).
			Guarded("JOB_FUNCTIONS", "INSERT INTO JOB_FUNCTIONS (NAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO CUSTOMERS (LNAME, ID_JOB_FUNCTION) VALUES ('Job', @p0)", id => JobFunctionService.Delete(new JobFunction(id)));
			// Each call gives the table, the insert of a new record, an insert that refers to it
			// through @p0, and the delete the page uses.
			Guarded("URGENCY", "INSERT INTO URGENCY (NAME, POSITION, PENDING_DELETION) VALUES (@p0, 99, 0)", "INSERT INTO INCIDENTS (ID_URGENCY) VALUES (@p0)", id => UrgencyService.Delete(new Urgency(id)));
			Guarded("PRODUCTS", "INSERT INTO PRODUCTS (NAME) VALUES (@p0)", "INSERT INTO TEMPLATE_PRODUCTS (ID_PRODUCT, QUANTITY) VALUES (@p0, 1)", id => ProductService.Delete(new Product(id)));
			Guarded("PURCHASE_TEMPLATES", "INSERT INTO PURCHASE_TEMPLATES (NAME) VALUES (@p0)", "INSERT INTO PURCHASES (ID_TEMPLATE) VALUES (@p0)", id => PurchaseTemplateService.Delete(new PurchaseTemplate(id)));
			Guarded("CHANGE_TEMPLATES", "INSERT INTO CHANGE_TEMPLATES (NAME) VALUES (@p0)", "INSERT INTO CHANGES (ID_TEMPLATE) VALUES (@p0)", id => ChangeTemplateService.Delete(new ChangeTemplate(id)));
			// Incident templates are deleted through their proxy, which is created and disposed
			// inside the lambda on each call.
			Guarded("INCIDENT_TEMPLATES", "INSERT INTO INCIDENT_TEMPLATES (NAME) VALUES (@p0)", "INSERT INTO INCIDENTS (ID_TEMPLATE) VALUES (@p0)", id =>
			{
				using (Fenvolia.cSupport.Data.Proxy.IncidentTemplateProxyService proxy = new Fenvolia.cSupport.Data.Proxy.IncidentTemplateProxyService()) proxy.DeleteIncidentTemplate(id);
			});
			// The referring rep is itself marked for deletion, yet it must still count as a use
			// that keeps the location.
			Guarded("LOCATIONS", "INSERT INTO LOCATIONS (LOCATION_NAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO REPS (LOGIN, ID_LOCATION, PENDING_DELETION) VALUES ('located', @p0, 1)", id =>
			{
				using (Fenvolia.cSupport.Data.Proxy.LocationProxyService proxy = new Fenvolia.cSupport.Data.Proxy.LocationProxyService()) proxy.Delete(id);
			});
			// The referring item type is marked for deletion too, and it must still keep its
			// image.
			Guarded("CONFIGURATION_ITEM_TYPE_IMAGES", "INSERT INTO CONFIGURATION_ITEM_TYPE_IMAGES (NAME, IS_DEFAULT) VALUES (@p0, 0)", "INSERT INTO CONFIGURATION_ITEM_TYPES (NAME, ID_IMAGE, PENDING_DELETION) VALUES ('Pictured', @p0, 1)", id => ConfigurationItemTypeImageService.Delete(new ConfigurationItemTypeImage(id)));
			// The surveys page deletes its ticked surveys and questions through one service: an unused one after one in use goes too.
			using (Fenvolia.cSupport.Data.Proxy.SurveyProxyService surveys = new Fenvolia.cSupport.Data.Proxy.SurveyProxyService())
			{
				// Both survey deletes run on the one open proxy, so a refusal on the used record
				// must not stop the next delete on the same proxy.
				int survey = Guarded("cSurvey.dbo.SURVEY", "INSERT INTO cSurvey.dbo.SURVEY (TITLE, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO cSurvey.dbo.REQUEST (ID_SURVEY, PENDING_DELETION) VALUES (@p0, 0)", id => surveys.DeleteSurvey(id));
				int question = Guarded("cSurvey.dbo.QUESTION", "INSERT INTO cSurvey.dbo.QUESTION (LABEL, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO cSurvey.dbo.RESPONSE (ID_QUESTION, RESPONSE) VALUES (@p0, 'Yes')", id => surveys.DeleteQuestion(id));
				// Guarded returns the unused IDs, so this sum can confirm that both unused records
				// are gone.
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM cSurvey.dbo.SURVEY WHERE ID = @p0) + (SELECT COUNT(*) FROM cSurvey.dbo.QUESTION WHERE ID = @p1)", survey, question)));
			}
			Guarded("ASSET_TYPES", "INSERT INTO ASSET_TYPES (TYPE, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO ASSET (NAME, ID_TYPE) VALUES ('Typed', @p0)", id => AssetTypeService.Delete(new AssetType(id)));
			Guarded("ASSET", "INSERT INTO ASSET (NAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO INCIDENT_ASSETS (ID_ASSET) VALUES (@p0)", id => AssetService.Delete(new Asset(id)));
			Guarded("CUSTOMERS", "INSERT INTO CUSTOMERS (LNAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO INCIDENTS (ID_CUSTOMER) VALUES (@p0)", id => CustomerService.Delete(new Customer(id)));
			// The employing customer is marked for deletion and still counts as a use of the
			// company.
			Guarded("COMPANIES", "INSERT INTO COMPANIES (COMPANY_NAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO CUSTOMERS (LNAME, ID_COMPANY, PENDING_DELETION) VALUES ('Employed', @p0, 1)", id => CompanyService.Delete(new Company(id)));
			// A top-level category with no children, so only the incident's use can keep it.
			Guarded("CATEGORIES", "INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (0, 1, 0, @p0, 0)", "INSERT INTO INCIDENTS (ID_CATEGORY) VALUES (@p0)", id => CategoryService.Delete(new Category(id)));
			Guarded("CONFIGURATION_ITEMS", "INSERT INTO CONFIGURATION_ITEMS (NAME, PENDING_DELETION) VALUES (@p0, 0)", "INSERT INTO INCIDENT_ASSOCIATED_CONFIGURATION_ITEMS (ID_CONFIGURATION_ITEM) VALUES (@p0)", id => ConfigurationItemService.Delete(new ConfigurationItem(id)));
		}

		/// <returns>The unused record's ID.</returns>
		private static int Guarded(string table, string insert, string use, Action<int> delete)
		{
			// Both records come from the same insert; the used one is inserted first, so its
			// identity is the lower of the two.
			int used = NewId(insert, "Used " + Tag()), unused = NewId(insert, "Unused " + Tag());
			// Only the first record gets the referring row.
			Scalar(use, used);
			// The used record's delete may throw a constraint exception, which is swallowed, or
			// may just mark it, so the check below looks only at whether the row remains.
			try
			{
				delete(used);
			}
			catch (Fenvolia.Exceptions.FenvoliaConstraintException)
			{
			}
			// The unused record's delete has no catch, so a refusal here fails the test.
			delete(unused);

			// The table name is put on both sides so a failure message names the table; MIN(ID)
			// equals the used ID as long as that row remains, because it is the lower of the two.
			Assert.Equal(table + " " + used, table + " " + Scalar("SELECT MIN(ID) FROM " + table + " WHERE ID IN (@p0, @p1)", used, unused));
			// Callers that need to confirm the unused record's removal check that themselves, as
			// the survey block does.
			return unused;
		}

		[Fact]
		public void The_rep_details_dialog_reads_the_rep_the_reps_to_notify_and_the_reps_groups_and_skills()
		{
			int category = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (0, 1, 0, @p0, 0)", "Printers " + Tag());
			// A new rep whose first manager is rep 1.
			int rep = NewId("INSERT INTO REPS (FNAME, LNAME, ID_MGR1, PENDING_DELETION) VALUES ('Dana', @p0, 1, 0)", Tag());
			// The rep joins group 2 and gets skill level 2 in the new category.
			Scalar("INSERT INTO REP_GROUPS (ID_MEMBER, ID_GROUP) VALUES (@p0, 2); INSERT INTO REP_SKILLS (ID_REP, ID_CATEGORY, SKILL_LEVEL) VALUES (@p0, @p1, 2)", rep, category);

			using (Fenvolia.cSupport.Data.Proxy.RepProxyService reps = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
			{
				// The five tables in order are expected to give the rep's first name, the manager
				// row, an empty third table, the group name, and the skill as category and level
				// joined by a colon, such as 57:2 for category 57.
				System.Data.DataSet details = reps.GetLimitedRepDetails(rep);

				Assert.Equal(new object[] { "Dana", "c.Support", 0, "Support", category + ":2" },
					new object[] { details.Tables[0].Rows[0]["FNAME"], details.Tables[1].Rows[0]["FNAME"], details.Tables[2].Rows.Count, details.Tables[3].Rows[0]["GROUP_NAME"], details.Tables[4].Rows[0]["ID_CATEGORY_ID_SKILL"] });
			}
		}

		[Fact]
		public void A_reps_field_set_to_a_value_that_is_not_text_is_stored()
		{
			int rep = NewId("INSERT INTO REPS (LOGIN, IS_VENDOR, PENDING_DELETION) VALUES (@p0, 0, 0)", "field" + Tag());

			using (Fenvolia.cSupport.Data.Proxy.RepProxyService reps = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
			{
				// The value is a bool, not text, and must land in the bit column as true.
				reps.SetRepField(rep, "IS_VENDOR", true, false);
			}

			Assert.True((bool)Scalar("SELECT IS_VENDOR FROM REPS WHERE ID = @p0", rep));
		}

		[Fact]
		public void A_companys_and_an_assets_incidents_are_listed_by_status()
		{
			string tag = Tag();
			int company = NewId("INSERT INTO COMPANIES (COMPANY_NAME, PENDING_DELETION) VALUES (@p0, 0)", "Acme " + tag);
			int customer = NewId("INSERT INTO CUSTOMERS (FNAME, LNAME, ID_COMPANY, PENDING_DELETION) VALUES ('Lee', @p0, @p1, 0)", tag, company);
			int open = NewId("INSERT INTO INCIDENTS (NUMBER, ID_CUSTOMER, ID_STATUS, DT_CREATED) VALUES (@p0, @p1, 1, GETDATE())", "O" + tag, customer);
			int closed = NewId("INSERT INTO INCIDENTS (NUMBER, ID_CUSTOMER, ID_STATUS, DT_CREATED) VALUES (@p0, @p1, 2, GETDATE())", "C" + tag, customer);
			int asset = NewId("INSERT INTO ASSET (NAME) VALUES (@p0)", "Laptop " + tag);
			// @p2 appears twice in one batch, so both incidents are tied to the same asset.
			Scalar("INSERT INTO INCIDENT_ASSETS (ID_INCIDENT, ID_ASSET) VALUES (@p0, @p2); INSERT INTO INCIDENT_ASSETS (ID_INCIDENT, ID_ASSET) VALUES (@p1, @p2)", open, closed, asset);

			// As ViewRelatedDocuments asks: a company by its identifier, in the key's text form.
			using (Fenvolia.cSupport.Data.Proxy.IncidentProxyService incidents = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService())
			{
				// The company is given by its ID as text, and only the open incident, with status
				// 1, must be listed.
				Assert.Equal(open, Convert.ToInt32(incidents.GetIncidentsForCustomer(Fenvolia.cSupport.Data.Proxy.CustomerLookupKey.BY_COMPANY, company.ToString(), IncidentStatusTypes.Open).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["ID"]));
				// For the asset, only the closed incident, with status 2, matches the closed
				// filter.
				Assert.Equal(closed, Convert.ToInt32(incidents.GetIncidentsForAsset(asset, IncidentStatusTypes.Closed).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["ID"]));
			}
		}

		[Fact]
		public void An_incidents_add_customer_dialog_offers_the_customers_not_on_it_and_the_remove_dialog_the_added_ones()
		{
			string tag = Tag();
			int own = NewId("INSERT INTO CUSTOMERS (LNAME, LOGIN, PENDING_DELETION) VALUES ('Own', @p0, 0)", "o" + tag);
			int added = NewId("INSERT INTO CUSTOMERS (LNAME, LOGIN, PENDING_DELETION) VALUES ('Added', @p0, 0)", "a" + tag);
			int other = NewId("INSERT INTO CUSTOMERS (LNAME, LOGIN, PENDING_DELETION) VALUES ('Other', @p0, 0)", "x" + tag);
			int incident = NewId("INSERT INTO INCIDENTS (NUMBER, ID_CUSTOMER, DT_CREATED) VALUES (@p0, @p1, GETDATE())", tag, own);
			// Three customers are set up: the incident's own, one added through
			// INCIDENT_CUSTOMERS, and one unrelated.
			Scalar("INSERT INTO INCIDENT_CUSTOMERS (ID_INCIDENT, ID_CUSTOMER, INCIDENT_NUMBER) VALUES (@p0, @p1, @p2)", incident, added, tag);

			using (Fenvolia.cSupport.Data.Proxy.CustomerProxyService customers = new Fenvolia.cSupport.Data.Proxy.CustomerProxyService())
			{
				// Eligible customers must include the unrelated one and leave out the one already
				// added.
				List<int> eligible = customers.GetEligibleCustomersForIncident(tag, own).Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["ID"])).ToList();
				Assert.Contains(other, eligible);
				Assert.DoesNotContain(added, eligible);
				// The additional-customer list must hold exactly the added customer.
				Assert.Equal(added, Convert.ToInt32(customers.GetAdditionalIncidentCustomers(tag).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["ID"]));
			}
		}

		/// <summary>The scan viewer shows each list's last row as its most recent scan, with the rep's name.</summary>
		[Fact]
		public void A_work_items_and_an_assets_scans_list_the_rep_who_scanned_the_most_recent_last()
		{
			// A fresh asset GUID and work item number, so only this test's scans match.
			Guid asset = Guid.NewGuid();
			string number = "S" + Tag();
			int newer = NewId("INSERT INTO DYNAMIC_ASSET_SCANS (DT_SCAN, TITLE, MACHINE_NAME, ID_REP, PENDING_DELETION) VALUES (GETDATE(), 'Scan', 'PC1', 1, 0)");
			// The older scan is inserted second, so its ID is higher; a list ordered by ID would
			// put it last.
			int older = NewId("INSERT INTO DYNAMIC_ASSET_SCANS (DT_SCAN, TITLE, MACHINE_NAME, ID_REP, PENDING_DELETION) VALUES (DATEADD(day, -1, GETDATE()), 'Scan', 'PC1', 1, 0)");
			foreach (int scan in new[] { newer, older })
			{
				Scalar("INSERT INTO DYNAMIC_ASSET_SCAN_RELATIONS (ID_SCAN, ASSET_GUID) VALUES (@p0, @p1)", scan, asset);
				// Each scan is related both to the asset and to the incident number, in two
				// separate relation rows.
				Scalar("INSERT INTO DYNAMIC_ASSET_SCAN_RELATIONS (ID_SCAN, INCIDENT_NUMBER, WORK_ITEM_TYPE) VALUES (@p0, @p1, @p2)", scan, number, (int)EntityTypes.Incident);
			}

			using (Fenvolia.cSupport.Data.Proxy.DynamicAssetScanProxyService scans = new Fenvolia.cSupport.Data.Proxy.DynamicAssetScanProxyService())
			{
				foreach (System.Data.DataTable list in new[] { scans.GetScansForAsset(asset).Tables[0], scans.GetScansForWorkItem(number, EntityTypes.Incident).Tables[0] })
				{
					// The last row must be the newer scan by date, even though its ID is the lower
					// one.
					Assert.Equal(newer, Convert.ToInt32(list.Rows[list.Rows.Count - 1]["ID"]));
					Assert.Equal("c.Support Administrator", list.Rows[list.Rows.Count - 1]["REP_NAME"]);
				}
			}
		}

		[Fact]
		public void The_asset_details_tag_of_a_correspondence_names_the_incidents_asset()
		{
			string tag = Tag();
			int incident = NewId("INSERT INTO INCIDENTS (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "A" + tag);
			// An asset type row is inserted, so the asset has a type to show.
			int type = NewId("INSERT INTO ASSET_TYPES (TYPE) VALUES (N'Printer')");
			int asset = NewId("INSERT INTO ASSET (NAME, ID_TYPE) VALUES (@p0, @p1)", "Laser " + tag, type);
			Scalar("INSERT INTO INCIDENT_ASSETS (ID_INCIDENT, ID_ASSET) VALUES (@p0, @p1)", incident, asset);

			using (Fenvolia.cSupport.Data.Proxy.CorrespondenceProxyService correspondence = new Fenvolia.cSupport.Data.Proxy.CorrespondenceProxyService())
			{
				// The tag in the text is replaced with the incident's asset details, which must
				// include the asset's name.
				Assert.Contains("Laser " + tag, correspondence.ReplaceTagsWithValues("Asset: <Asset Details>", "A" + tag, -1, incident));
			}
		}

		[Fact]
		public void A_saved_change_template_reopens_with_its_choices_and_long_texts()
		{
			ChangeTemplate template = new ChangeTemplate();
			template.Name = "Template " + Tag();
			// A description of over 400 characters checks that long text is not cut on save.
			template.Description = "<p>" + new string('x', 400) + "</p>";
			template.AvailableToReps = true;
			template.AppendText = true;
			template.DefaultDueInterval = 3;
			// Save sets the template's Identifier, which the read below uses.
			ChangeTemplateService.Save(template, false);

			ChangeTemplate saved = ChangeTemplateService.Get(template.Identifier, new ChangeTemplateLoadSpan(true));

			// AvailableToCustomers was never set and must come back false.
			Assert.Equal(new object[] { template.Description, true, false, true, 3 }, new object[] { saved.Description, saved.AvailableToReps, saved.AvailableToCustomers, saved.AppendText, saved.DefaultDueInterval });
		}

		[Fact]
		public void A_saved_survey_question_reopens_with_its_required_flag()
		{
			Fenvolia.cSupport.Data.Proxy.QuestionData question = new Fenvolia.cSupport.Data.Proxy.QuestionData();
			question.Label = "Helpful " + Tag();
			question.Required = true;
			using (Fenvolia.cSupport.Data.Proxy.SurveyProxyService surveys = new Fenvolia.cSupport.Data.Proxy.SurveyProxyService())
			{
				// SaveQuestion returns the new question's ID.
				int id = surveys.SaveQuestion(question, false);

				// As EditSurveyQuestion reads it back.
				Assert.True((bool)surveys.GetQuestionDetails(id).Tables[0].Rows[0]["REQUIRED"]);
			}
		}

		[Fact]
		public void The_send_survey_dialog_lists_a_categorys_surveys_and_the_same_proxy_then_opens_one()
		{
			int category = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (0, 1, 0, @p0, 0)", "Surveyed " + Tag());
			int survey = NewId("INSERT INTO cSurvey.dbo.SURVEY (TITLE, PENDING_DELETION) VALUES (@p0, 0)", "Asked " + Tag());
			Scalar("INSERT INTO cSurvey.dbo.SURVEY_CATEGORIES (ID_SURVEY, ID_CATEGORY) VALUES (@p0, @p1)", survey, category);

			using (Fenvolia.cSupport.Data.Proxy.SurveyProxyService surveys = new Fenvolia.cSupport.Data.Proxy.SurveyProxyService())
			{
				// The category's survey list must hold exactly this survey, and GetSurvey on the
				// same proxy must then open it.
				Assert.Equal(survey, Convert.ToInt32(surveys.GetSurveysForaCategory(category).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["ID"]));
				Assert.Equal(survey, Convert.ToInt32(surveys.GetSurvey(survey).Tables[0].Rows[0]["ID"]));
			}
		}

		[Fact]
		public void A_new_incident_reads_and_saves_only_its_own_custom_field_values_and_they_go_with_their_field()
		{
			string tag = Tag();
			// A new field of type 0, whose ID keys the value rows below.
			int field = NewId("INSERT INTO CUSTOM_FIELD_DEFS (TYPE, LABEL) VALUES (0, @p0)", "Serial " + tag);
			System.Data.DataSet values = new System.Data.DataSet();
			// The values table has the two columns the proxy reads, ID_FIELD and DATA.
			values.Tables.Add().Columns.Add("ID_FIELD", typeof(int));
			values.Tables[0].Columns.Add("DATA");
			values.Tables[0].Rows.Add(field, "recurring");
			Fenvolia.cSupport.Data.Proxy.CustomCollectionType incidents = Fenvolia.cSupport.Data.Proxy.CustomCollectionType.INCIDENTS;
			using (Fenvolia.cSupport.Data.Proxy.CustomFieldProxyService proxy = new Fenvolia.cSupport.Data.Proxy.CustomFieldProxyService())
			{
				// As the incident page saves them before the incident exists (ID 0); a recurring incident's stay so.
				proxy.UpdateCustomFieldValues("R" + tag, incidents, values, 0);
				// Values saved under one number with ID 0 must not appear under a different
				// number.
				Assert.Empty(proxy.GetCustomFieldValues("N" + tag, incidents, 0).Tables[0].Rows);
				values.Tables[0].Rows[0]["DATA"] = "new";
				// The same table, edited, is saved under the second number.
				proxy.UpdateCustomFieldValues("N" + tag, incidents, values, 0);
				// The first number's value must stay as it was first saved.
				Assert.Equal("recurring", proxy.GetCustomFieldValues("R" + tag, incidents, 0).Tables[0].Rows[0]["DATA"]);

				// Deleting the field must remove its values too.
				proxy.DeleteCustomField(field);

				Assert.Empty(proxy.GetCustomFieldValues("R" + tag, incidents, 0).Tables[0].Rows);
			}
		}

		[Theory]
		[InlineData(Fenvolia.cSupport.Data.Proxy.CustomCollectionType.COMPANIES)]
		[InlineData(Fenvolia.cSupport.Data.Proxy.CustomCollectionType.ASSET_PROFILES)]
		public void A_company_or_asset_profile_keeps_its_own_custom_field_values_and_they_go_with_their_field(Fenvolia.cSupport.Data.Proxy.CustomCollectionType owners)
		{
			int field = NewId("INSERT INTO CUSTOM_FIELD_DEFS (TYPE, LABEL) VALUES (0, @p0)", "Region " + Tag());
			System.Data.DataSet values = new System.Data.DataSet();
			values.Tables.Add().Columns.Add("ID_FIELD", typeof(int));
			values.Tables[0].Columns.Add("DATA");
			values.Tables[0].Rows.Add(field, "north");
			// The owner row comes from the table that matches the theory case.
			string owner = owners == Fenvolia.cSupport.Data.Proxy.CustomCollectionType.COMPANIES ? "INSERT INTO COMPANIES (COMPANY_NAME) VALUES (@p0)" : "INSERT INTO ASSET_PROFILES (PROFILE_NAME) VALUES (@p0)";
			int first = NewId(owner, "First " + Tag()), second = NewId(owner, "Second " + Tag());
			using (Fenvolia.cSupport.Data.Proxy.CustomFieldProxyService proxy = new Fenvolia.cSupport.Data.Proxy.CustomFieldProxyService())
			{
				// As the company page and the asset creation wizard's profile save them, by the owner's ID.
				proxy.UpdateCustomFieldValues(first.ToString(), owners, values);
				values.Tables[0].Rows[0]["DATA"] = "south";
				proxy.UpdateCustomFieldValues(second.ToString(), owners, values);
				// The same values are saved twice, so the read below can show they leave one row,
				// not two.
				proxy.UpdateCustomFieldValues(second.ToString(), owners, values);

				Assert.Equal("north", proxy.GetCustomFieldValues(first.ToString(), owners).Tables[0].Rows[0]["DATA"]);
				// Assert.Single makes a second row from the double save visible.
				Assert.Equal("south", Assert.Single(proxy.GetCustomFieldValues(second.ToString(), owners).Tables[0].Rows.Cast<System.Data.DataRow>())["DATA"]);

				proxy.DeleteCustomField(field);

				// Once the field is deleted, the first owner has no values left.
				Assert.Empty(proxy.GetCustomFieldValues(first.ToString(), owners).Tables[0].Rows);
			}
		}

		/// <summary>The folder of the sources: the test assembly is built to tests/X/bin/Debug/net48 (and run from a shadow copy).</summary>
		private static string Root()
		{
			// Five levels up from bin/Debug/net48 under the test project is the source root;
			// CodeBase gives the assembly's original location, not its shadow copy.
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(DatabaseSchemaJobsTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "..", ".."));
		}

		[Fact]
		public void An_agreement_saved_as_the_wizard_saves_it_opens_with_its_settings()
		{
			// Its booleans go as NChar(1) 'T'/'F' into bit columns; its times and thresholds as numbers.
			Fenvolia.cSupport.Data.Proxy.SLAData sla = new Fenvolia.cSupport.Data.Proxy.SLAData();
			sla.Name = "Wizard " + Tag();
			sla.RequireApproval = true;
			sla.SendResolutionToCustOnClose = true;
			sla.MonStartTime = 800;
			// 48 hours in minutes gives 2880, which must come back as the low priority threshold.
			sla.IP1ExceedSLAThreshold = 48 * 60;
			int id;
			using (Fenvolia.cSupport.Data.Proxy.SLAProxyService proxy = new Fenvolia.cSupport.Data.Proxy.SLAProxyService())
			{
				// SaveSLA returns the new agreement's ID.
				id = proxy.SaveSLA(sla);
			}

			ServiceLevelAgreement saved = ServiceLevelAgreementService.Get(id, new ServiceLevelAgreementLoadSpan(true));
			// IsDefault was never set and must read back false.
			Assert.Equal(new object[] { sla.Name, false, true, true, 800, 2880 },
				new object[] { saved.Name, saved.IsDefault, saved.ApprovalRequired, saved.IncludeResolutionInClosureNotification, saved.MondayStartTime, saved.LowPriorityThreshold });
		}

		[Fact]
		public void An_agreement_saved_as_the_default_as_the_wizard_saves_it_is_the_only_default()
		{
			// The seeded default is noted first so it can be restored at the end.
			object seeded = Scalar("SELECT MIN(ID) FROM SLA WHERE SLA_IS_DEFAULT = 1");
			Fenvolia.cSupport.Data.Proxy.SLAData sla = new Fenvolia.cSupport.Data.Proxy.SLAData();
			sla.Name = "Default " + Tag();
			sla.IsDefault = true;
			int id;
			using (Fenvolia.cSupport.Data.Proxy.SLAProxyService proxy = new Fenvolia.cSupport.Data.Proxy.SLAProxyService())
			{
				id = proxy.SaveSLA(sla);
			}

			// The newest default must be the one just saved, and it must now be the only default.
			Assert.Equal(id, Convert.ToInt32(Scalar("SELECT MAX(ID) FROM SLA WHERE SLA_IS_DEFAULT = 1")));
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SLA WHERE SLA_IS_DEFAULT = 1")));
			// The seeded agreement (every day open) the default again for the incidents of the tests that follow.
			Scalar("EXEC SET_DEFAULT_SLA @p0", seeded);
		}

		[Fact]
		public void Every_procedure_the_code_calls_is_in_the_scripts()
		{
			// The five embedded create scripts are joined into one text to search.
			string scripts = string.Join("\n", new[] { "Latest.cSupport_Archive", "Latest.cAsset", "Latest.cSurvey", "Latest.cSupport", "Latest.cSupport_Workflow" }
				.Select(name => SqlServices.ReadScriptResource("Fenvolia.Create_Scripts." + name + ".sql")));
			// Takes each name after CREATE PROCEDURE or CREATE FUNCTION, with or without a dbo
			// schema and brackets, and compares names case-insensitively.
			HashSet<string> defined = new HashSet<string>(Regex.Matches(scripts, @"CREATE\s+(?:PROCEDURE|FUNCTION)\s+(?:\[?dbo\]?\.)?\[?(\w+)", RegexOptions.IgnoreCase)
				.Cast<Match>().Select(m => m.Groups[1].Value), StringComparer.OrdinalIgnoreCase);

			// The names the code hands to CommandType.StoredProcedure (a literal, or a constant of the same file), runs with
			// EXEC in its SQL or names alone as its text, or passes to the methods that run one of several procedures.
			List<string> missing = new List<string>();
			// The source folders to search; files under build output folders are skipped by their
			// path.
			foreach (string part in new[] { "001_Fenvolia", "002_Fenvolia", "003_mivaTixFrameworkWeb", "004_FenvoliacSupport", "005_Fenvolia", "006_FenvoliacAsset", "007_Fenvolia" })
			{
				foreach (string file in Directory.GetFiles(Path.Combine(Root(), part), "*.cs", SearchOption.AllDirectories).Where(f => !f.Contains("/bin/") && !f.Contains("/obj/")))
				{
					string code = File.ReadAllText(file);
					Dictionary<string, string> constants = new Dictionary<string, string>();
					// Maps each identifier assigned a one-word string literal, so a procedure
					// passed by constant can be resolved; a later assignment to the same
					// identifier overwrites an earlier one.
					foreach (Match m in Regex.Matches(code, @"(\w+)\s*=\s*@?""(\w+)""\s*;"))
					{
						constants[m.Groups[1].Value] = m.Groups[2].Value;
					}
					// Four patterns feed the list: a StoredProcedure run with a literal or a
					// constant, where only the last part of a dotted name is looked up; an EXEC or
					// EXECUTE of an upper-case name inside a string; a GET_ or INSERT_ name passed
					// to the listed helper calls; and an upper-case literal given as a
					// SqlCommand's text or a Text run. A constant that this file does not define
					// yields null.
					IEnumerable<string> names = Regex.Matches(code, @"CommandType\.StoredProcedure\s*,\s*(?:@?""(\w+)""|(?:\w+\.)*(\w+))").Cast<Match>()
						.Select(m => m.Groups[1].Success ? m.Groups[1].Value : (constants.ContainsKey(m.Groups[2].Value) ? constants[m.Groups[2].Value] : null))
						.Concat(Regex.Matches(code, @"""[^""\n]*\bEXEC(?:UTE)?\s+(?:\[?dbo\]?\.)?\[?([A-Z][A-Z0-9_]+)\b").Cast<Match>().Select(m => m.Groups[1].Value))
						.Concat(Regex.Matches(code, @"(?:GetCorrespondence|GetAttachment|base\.Insert)\([^;]*?""((?:GET|INSERT)_[A-Z0-9_]+)""").Cast<Match>().Select(m => m.Groups[1].Value))
						.Concat(Regex.Matches(code, @"(?:new SqlCommand\(|CommandType\.Text\s*,\s*)""([A-Z][A-Z0-9_]+)""").Cast<Match>().Select(m => m.Groups[1].Value));
					// Unresolved constants (null) and system procedures starting with sp_ are
					// skipped.
					foreach (string name in names.Where(n => n != null && !n.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) && !defined.Contains(n)))
					{
						// The path is shown relative to the source root, so a failure says where
						// the name appears.
						missing.Add(name + " (" + file.Substring(Root().Length) + ")");
					}
				}
			}
			Assert.Empty(missing);
		}

		[Fact]
		public void Every_parameter_the_code_passes_to_a_procedure_is_declared_by_it_with_a_type_that_carries_it()
		{
			// Each procedure's parameters (of any database that defines it) and the kind of value each declared type takes.
			Dictionary<string, Dictionary<string, string>> declared = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
			// Covers each script's procedures; a procedure defined in more than one script merges
			// its parameters into one map.
			foreach (string name in new[] { "Latest.cSupport_Archive", "Latest.cAsset", "Latest.cSurvey", "Latest.cSupport", "Latest.cSupport_Workflow" })
			{
				// Takes the name and everything up to the first line that starts with AS as the
				// parameter list.
				foreach (Match procedure in Regex.Matches(SqlServices.ReadScriptResource("Fenvolia.Create_Scripts." + name + ".sql"), @"CREATE\s+PROCEDURE\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\n\s*AS\b", RegexOptions.Singleline | RegexOptions.IgnoreCase))
				{
					if (!declared.ContainsKey(procedure.Groups[1].Value))
					{
						declared[procedure.Groups[1].Value] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					}
					// Each @name followed by a type word; when a later definition repeats a
					// parameter, its kind overwrites the earlier one.
					foreach (Match parameter in Regex.Matches(procedure.Groups[2].Value, @"@(\w+)\s+\[?(\w+)"))
					{
						declared[procedure.Groups[1].Value][parameter.Groups[1].Value] = Kind(parameter.Groups[2].Value);
					}
				}
			}

			// The parameters added (AddParameter, AddInputParameter, a file's own Add...ParameterForProc) since the last
			// ClearParameters, method or run, handed to the next CommandType.StoredProcedure run; a run with none added
			// (a retry, another case of a switch) sends those of the run before.
			List<string> faults = new List<string>();
			foreach (string part in new[] { "004_FenvoliacSupport", "005_Fenvolia", "006_FenvoliacAsset" })
			{
				foreach (string file in Directory.GetFiles(Path.Combine(Root(), part), "*.cs", SearchOption.AllDirectories).Where(f => !f.Contains("/bin/") && !f.Contains("/obj/")))
				{
					string code = File.ReadAllText(file);
					// Files that never run a stored procedure are skipped.
					if (!code.Contains("CommandType.StoredProcedure"))
					{
						continue;
					}
					// The same constant map, but duplicates are grouped so each name keeps the
					// last assignment in the file.
					Dictionary<string, string> constants = Regex.Matches(code, @"(\w+)\s*=\s*@?""(\w+)""\s*;").Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.Last().Groups[2].Value);
					// Finds the file's own ...ParameterForProc helpers whose body passes their
					// string argument straight to AddParameter, and keeps the rest of that call's
					// arguments so a call through the helper can be typed from them.
					Dictionary<string, Match> helpers = Regex.Matches(code, @"void (\w+ParameterForProc)\s*\(\s*string (\w+)[^{]*\{[^}]*?AddParameter\(\s*\2\s*,([^;]*);").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m);
					// added holds the parameters since the last reset, and last holds those sent
					// with the previous stored procedure run.
					List<string[]> added = new List<string[]>(), last = new List<string[]>();
					// One pass in text order matches each of these: a parameter add with its @name
					// and arguments, a ClearParameters call, an Execute call with its CommandType
					// and its procedure literal or constant, or a method header line.
					foreach (Match m in Regex.Matches(code, @"(?:\.AddParameter|\bAddInputParameter|\b(?<helper>\w+ParameterForProc))\s*\(\s*@?""@(?<name>\w+)""\s*,(?<args>[^;]*);|(?<clear>ClearParameters\s*\()|Execute\w*\s*\(\s*(?:System\.Data\.)?CommandType\.(?<type>\w+)\s*,\s*(?:@?""(?:\w+\.)*(?<procedure>\w+)""|(?:\w+\.)*(?<constant>\w+))|(?<method>\n\s*(?:public|private|protected|internal)\s[^\n;=]*\([^\n;]*\)\s*\{)"))
					{
						if (m.Groups["name"].Success)
						{
							// A call through a known helper is typed from the helper's own
							// AddParameter arguments; any other call is typed from its own
							// arguments.
							string args = m.Groups["helper"].Success && helpers.ContainsKey(m.Groups["helper"].Value) ? helpers[m.Groups["helper"].Value].Groups[3].Value : m.Groups["args"].Value;
							// Reads ParameterType.X with an optional size; for example,
							// "ParameterType.NChar, 1" gives NChar and 1.
							Match type = Regex.Match(args, @"ParameterType\.(\w+)\s*(?:,\s*(-?\d+))?");
							// Return values are not procedure parameters and are left out.
							if (!args.Contains("ParameterDirection.ReturnValue"))
							{
								// Each entry holds the name, the ParameterType (null when none is
								// given, DateTime for an AddInputParameter call), the size, and
								// file:line, with the line counted from the newlines before the
								// match.
								added.Add(new[] { m.Groups["name"].Value, type.Success ? type.Groups[1].Value : (m.Value.StartsWith("AddInputParameter") ? "DateTime" : null), type.Groups[2].Value,
									file.Substring(Root().Length) + ":" + (code.Substring(0, m.Index).Count(c => c == '\n') + 1) });
							}
							// An add only grows the pending list; the reset at the bottom of the
							// loop is skipped.
							continue;
						}
						if (m.Groups["type"].Value == "StoredProcedure")
						{
							string procedure = m.Groups["procedure"].Success ? m.Groups["procedure"].Value : (constants.ContainsKey(m.Groups["constant"].Value) ? constants[m.Groups["constant"].Value] : null);
							// A run with nothing added sends the parameters of the run before, as
							// a retry or another switch case would.
							List<string[]> sent = added.Count > 0 ? added : last;
							// Procedures that are not in the scripts, or constants that don't
							// resolve, are skipped here; the procedure test reports those.
							foreach (string[] parameter in procedure != null && declared.ContainsKey(procedure) ? sent : new List<string[]>())
							{
								if (!declared[procedure].ContainsKey(parameter[0]))
								{
									// The procedure declares no parameter of this name.
									faults.Add(procedure + " has no @" + parameter[0] + " (" + parameter[3] + ")");
								}
								else if (!Carries(declared[procedure][parameter[0]], parameter[1], parameter[2]))
								{
									// The declared kind can't take the type the parameter is sent
									// as.
									faults.Add(procedure + " @" + parameter[0] + " is " + declared[procedure][parameter[0]] + ", sent as " + parameter[1] + " (" + parameter[3] + ")");
								}
							}
							// What was sent becomes the set that a following run with no adds
							// reuses.
							last = sent;
						}
						else
						{
							// A clear, a method header or a run of another CommandType leaves
							// nothing to carry over.
							last = new List<string[]>();
						}
						// Every match that is not an add starts a fresh pending list.
						added = new List<string[]>();
					}
				}
			}
			Assert.Empty(faults);
		}

		/// <summary>The kind of value a SQL type takes: text, number, bit, date, guid or binary.</summary>
		private static string Kind(string sqlType)
		{
			// Types are compared in lower case, and any type not listed, such as int, decimal or
			// money, counts as a number.
			switch (sqlType.ToLowerInvariant())
			{
				case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "xml": case "sysname":
					return "text";
				case "datetime": case "smalldatetime": case "date": case "datetime2":
					return "date";
				case "uniqueidentifier":
					return "guid";
				case "varbinary": case "binary": case "image":
					return "binary";
				case "bit":
					return "bit";
				default:
					return "number";
			}
		}

		/// <summary>
		/// Whether a parameter of the declared kind takes a value sent as the ParameterType (null: a column's type, any):
		/// the same kind, or any but binary into text; a number (a bool) into a bit; text into a bit only whole ('True'/'False',
		/// 5 characters or more: a bool cut to NChar(1) 'T'/'F' doesn't convert).
		/// </summary>
		private static bool Carries(string kind, string parameterType, string size)
		{
			// With no ParameterType the value takes the column's type, so it is accepted.
			if (parameterType == null)
			{
				return true;
			}
			string sent;
			// The name must be a member of ParameterType, or Enum.Parse throws and fails the test.
			switch ((Fenvolia.Data.Access.ParameterType)Enum.Parse(typeof(Fenvolia.Data.Access.ParameterType), parameterType))
			{
				case Fenvolia.Data.Access.ParameterType.NVarChar: case Fenvolia.Data.Access.ParameterType.VarChar: case Fenvolia.Data.Access.ParameterType.NChar:
				case Fenvolia.Data.Access.ParameterType.Char: case Fenvolia.Data.Access.ParameterType.NText: case Fenvolia.Data.Access.ParameterType.Text:
				case Fenvolia.Data.Access.ParameterType.Xml:
					sent = "text";
					break;
				case Fenvolia.Data.Access.ParameterType.DateTime: case Fenvolia.Data.Access.ParameterType.SmallDateTime:
					sent = "date";
					break;
				case Fenvolia.Data.Access.ParameterType.GUID:
					sent = "guid";
					break;
				case Fenvolia.Data.Access.ParameterType.Binary: case Fenvolia.Data.Access.ParameterType.VarBinary: case Fenvolia.Data.Access.ParameterType.Image:
					sent = "binary";
					break;
				case Fenvolia.Data.Access.ParameterType.Object:
					// Object is accepted for any declared kind.
					return true;
				default:
					sent = "number";
					break;
			}
			int length;
			// For example, NChar with size 1 sent to a bit gives false because 1 is below 5; NChar
			// of 5 or more, a size that doesn't parse, or a size of 0 or less gives true.
			return sent == kind || (kind == "text" && sent != "binary") || (kind == "bit" && sent == "number")
				|| (kind == "bit" && sent == "text" && (!int.TryParse(size, out length) || length <= 0 || length >= 5));
		}

		[Fact]
		public void Every_column_of_the_providers_definitions_is_in_its_table()
		{
			// Each provider's data definitions: its table (Table, or a link table XTable with its XColumn definitions) and columns.
			List<string> missing = new List<string>();
			using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString))
			{
				connection.Open();
				// The workflow types don't load under Mono (its System.Workflow is empty); the rest do.
				Type[] types;
				try
				{
					// GetTypes throws when any type fails to load, and the types that did load are
					// then used instead.
					types = typeof(IncidentService).Assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types.Where(t => t != null).ToArray();
				}
				// Only types whose names start with DataDefinitions are checked.
				foreach (Type type in types.Where(t => t.Name.StartsWith("DataDefinitions")))
				{
					// Only static fields declared on the type itself, public or not.
					FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
					// Constant string fields whose names end in Table give a table name: Table for
					// the type's own table, XTable for a link table.
					foreach (FieldInfo table in fields.Where(f => f.IsLiteral && f.FieldType == typeof(string) && f.Name.EndsWith("Table")))
					{
						// For XTable the prefix is X, the name without its five-letter Table
						// suffix.
						string prefix = table.Name == "Table" ? null : table.Name.Substring(0, table.Name.Length - 5);
						// The generated base names its own columns; a derived definition adds only the columns of its link tables.
						if (prefix == null && !type.Name.EndsWith("Base"))
						{
							// A type not ending in Base skips its own Table here; only its link
							// tables are checked.
							continue;
						}
						// Takes the ColumnInfo fields: all of them for the type's own table, or
						// for a link table those starting with X but not with XTable; names
						// containing a dot are left out.
						List<string> columns = fields.Where(f => f.FieldType == typeof(Fenvolia.Data.Access.ColumnInfo) && (prefix == null || (f.Name.StartsWith(prefix) && !f.Name.StartsWith(table.Name))))
							.Select(f => ((Fenvolia.Data.Access.ColumnInfo)f.GetValue(null)).Name).Where(c => !c.Contains(".")).ToList();
						// A table with no columns to check needs no query.
						if (columns.Count == 0)
						{
							continue;
						}
						HashSet<string> have = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
						// TOP 0 returns no rows but still reports the table's column names.
						using (SqlCommand command = new SqlCommand("SELECT TOP 0 * FROM " + (string)table.GetValue(null), connection))
						using (SqlDataReader reader = command.ExecuteReader())
						{
							for (int i = 0; i < reader.FieldCount; i++)
							{
								have.Add(reader.GetName(i));
							}
						}
						// Each missing column is named as table.column together with the
						// definitions type that lists it.
						missing.AddRange(columns.Where(c => !have.Contains(c)).Select(c => table.GetValue(null) + "." + c + " (" + type.FullName + ")"));
					}
				}
			}
			Assert.Empty(missing);
		}
	}
}
