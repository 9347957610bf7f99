using System;
using System.Data;
using System.Linq;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Values that the providers and proxies send as the type of their columns, each saved and read
	/// back through the calls that the program makes, on the databases that the setup's scripts create.
	/// </summary>
	public class ParameterTypeTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public ParameterTypeTests(AgentDatabase db)
		{
			this.db = db;
			// The connection strings of both databases, as the agent manager loads them.
			Assert.True(db.Manager.LoadConfiguration());
		}

		private int Id(string sql, params object[] args)
		{
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		[Fact]
		public void A_problem_opens_with_its_attachments_by_number()
		{
			int problem = this.Id("INSERT INTO [PROBLEMS] ([NUMBER], [SHORT_DESCRIPTION]) VALUES ('PRB0000042', 'Printer queue stalls')");
			this.db.Scalar("INSERT INTO [PROBLEM_ATTACHMENTS] ([FILE_NAME], [FILE_TYPE], [FILE_SIZE], [PROBLEM_NUMBER], [FILE_DATA]) VALUES ('queue.log', 'text/plain', 3, 'PRB0000042', @p0)", new byte[] { 1, 2, 3 });

			// As ProblemPage opens it.
			Problem opened = ProblemService.Get(problem, new ProblemLoadSpan(true));

			Assert.Equal("PRB0000042", opened.Number);
			Assert.Equal("queue.log", opened.Attachments.Single().FileName);
		}

		/// <summary>
		/// Saves a container's custom field values as IncidentService.Save and ChangeService.Save do
		/// (SaveCustomFieldValues is internal).
		/// </summary>
		private static void SaveCustomFieldValues(object container)
		{
			typeof(CustomFieldValueService).GetMethod("SaveCustomFieldValues", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { container });
		}

		[Fact]
		public void A_configuration_items_custom_field_value_changed_and_saved_reads_back()
		{
			int item = this.Id("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [PENDING_DELETION]) VALUES ('Switch-09', 0)");
			int field = this.Id("INSERT INTO [CUSTOM_FIELD_DEFS] ([ID_COLLECTION], [TYPE], [LABEL]) VALUES (10, 0, 'Rack')");
			int value = this.Id("INSERT INTO [CONFIGURATION_ITEM_CUSTOM_FIELDS] ([ID_CONFIGURATION_ITEM], [ID_FIELD], [DATA]) VALUES (@p0, @p1, 'R1')", item, field);

			// The item's values as it reads them, one changed, and saved as the incident and change
			// services save theirs. The item's table has no number column.
			ConfigurationItem configurationItem = ConfigurationItemService.Get(item, new ConfigurationItemLoadSpan(false));
			configurationItem.CustomFields.Cast<CustomFieldValue>().Single().Value = "R7";
			SaveCustomFieldValues(configurationItem);

			Assert.Equal("R7", this.db.Scalar("SELECT [DATA] FROM [CONFIGURATION_ITEM_CUSTOM_FIELDS] WHERE [ID] = @p0", value));
		}

		[Fact]
		public void An_incidents_custom_field_value_with_polish_letters_reads_back_as_written()
		{
			int incident = this.Id("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS]) SELECT '4711', MIN([ID]) FROM [INCIDENT_STATUSES] WHERE [TYPE] = 1");
			int field = this.Id("INSERT INTO [CUSTOM_FIELD_DEFS] ([ID_COLLECTION], [TYPE], [LABEL]) VALUES (0, 0, 'Site')");
			int value = this.Id("INSERT INTO [INCIDENT_CUSTOM_FIELDS] ([ID_INCIDENT], [INCIDENT_NUMBER], [ID_FIELD], [DATA]) VALUES (@p0, '4711', @p1, 'Warsaw')", incident, field);

			// As an incident from the API carries its values, saved as IncidentService.Save saves
			// them (Container is internal).
			Incident saved = IncidentService.Get(incident, new IncidentLoadSpan(false));
			CustomFieldValue site = new CustomFieldValue(value);
			site.Value = "Łódź";
			typeof(CustomFieldValue).GetProperty("Container", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(site, new Incident(incident));
			CustomFieldValueCollection values = new CustomFieldValueCollection();
			values.Add(site);
			saved.CustomFields = values;
			SaveCustomFieldValues(saved);

			Assert.Equal("Łódź", this.db.Scalar("SELECT [DATA] FROM [INCIDENT_CUSTOM_FIELDS] WHERE [ID] = @p0", value));
		}

		[Fact]
		public void A_workflow_template_with_no_route_method_saves_and_reads_back()
		{
			WorkflowTemplateData template = new WorkflowTemplateData();
			template.Name = "Laptop request";
			template.ShortDescription = "New laptop";
			template.Status = new IncidentStatus(1);
			template.DefaultMapping = new UrgencyImpactMapping(0);
			template.AvailableToReps = true;
			// The page's only route choice, -1 (IncidentRouteMethod.Null).
			template.LoadBalancedRouteMethod = IncidentRouteMethod.Null;

			int id;
			DataSet saved;
			using (WorkflowTemplateProxyService proxy = new WorkflowTemplateProxyService())
			{
				id = proxy.SaveWorkflowTemplate(template, TemplateCreationMethod.None, -1);
				saved = proxy.GetTemplateByID(id);
			}

			Assert.True(id > 0);
			Assert.Equal(-1, Convert.ToInt32(saved.Tables[0].Rows[0]["LOAD_BALANCED_ROUTE_METHOD"]));
		}

		[Fact]
		public void An_end_user_desktop_home_page_layout_saved_for_a_customer_reads_back()
		{
			int customer = this.Id("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME]) VALUES ('Ada', 'Lind')");
			EudHomePageLayoutPreference layout = new EudHomePageLayoutPreference();
			layout.CustomerID = customer;
			layout.EudID = 1;
			layout.HomePageLayout = "news:0,0;myIncidents:1,0;knowledgeBase:1,1";

			// As CustomerService.SaveEudHomePageLayoutForCustomer saves a first layout, and
			// GetEudHomePageLayout reads it.
			EudHomePageLayoutPreferenceService.Save(layout);
			EudHomePageLayoutPreference read = CustomerService.GetEudHomePageLayout(CustomerService.Get(customer, new CustomerLoadSpan(false)), 1);

			Assert.False(read.IsNew);
			Assert.Equal("news:0,0;myIncidents:1,0;knowledgeBase:1,1", read.HomePageLayout);
		}

		[Fact]
		public void A_purchase_saved_with_all_its_items_received_opens_again()
		{
			int admin = Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'"));
			int purchase = this.Id("INSERT INTO [PURCHASES] ([NUMBER], [DT_CREATED], [SHORT_DESCRIPTION], [ID_STATUS], [ID_AUTHOR]) VALUES ('4103', @p0, 'Toner', 1, @p1)", DateTime.Now, admin);

			// As PurchasePage saves it once the last item is received, with a service catalog
			// order's cost and a cancelled approval.
			Purchase saved = PurchaseService.Get(purchase, new PurchaseLoadSpan(false));
			saved.AllItemsReceivedNotificationSent = true;
			saved.FromServiceCatalog = true;
			saved.AssociatedCost = 12.5m;
			saved.ApprovalState = ApprovalRequestAction.Cancel;
			saved.ModifiedDate = DateTime.Now;
			saved.ModifiedBy = new SupportRepresentative(admin);
			PurchaseService.Save(saved);

			// As PurchasePage opens it again (Purchase/Default.aspx?ID=).
			PurchaseLoadSpan span = new PurchaseLoadSpan(false);
			span.AllItemsReceivedNotificationSent.Load = true;
			span.FromServiceCatalog.Load = true;
			span.AssociatedCost.Load = true;
			span.ApprovalState.Load = true;
			Purchase opened = PurchaseService.Get(purchase, span);

			Assert.True(opened.AllItemsReceivedNotificationSent);
			Assert.True(opened.FromServiceCatalog);
			Assert.Equal(12.5m, opened.AssociatedCost);
			Assert.Equal(ApprovalRequestAction.Cancel, (int)opened.ApprovalState);
		}
	}
}
