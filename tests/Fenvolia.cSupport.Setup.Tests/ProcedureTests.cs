/*
 * Drives the product's stored procedures through its service and proxy classes against live SQL
 * Server databases. A class fixture runs once per class: it creates the databases when they are
 * absent and then initialises the product configuration. Each test seeds rows with raw SQL through
 * Scalar or NewIncident, calls a service, and checks what the procedures return. Names carry a
 * fresh GUID fragment, so repeated runs against the same databases don't collide.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	/// <summary>
	/// The stored procedures of the setup's scripts, through the services of 004 that call them, on the
	/// databases the setup creates (created here when the server has none yet).
	/// </summary>
	public class ProcedureTests : IClassFixture<ProcedureTests.Databases>
	{
		/// <summary>
		/// Built once, before the class's first test, so every test starts with the databases and
		/// the configuration already in place.
		/// </summary>
		public class Databases
		{
			public Databases()
			{
				ConnectionString server = ConnectionString.Parse(ConfigurationManager.AppSettings["SetupServer"], false);
				bool exist = false;
				// The existence check throwing is taken to mean that the databases already exist,
				// so the creation scripts run only when the check completes without error.
				try
				{
					SqlServices.ExecuteSQL(SqlServices.ReadScriptResource("Fenvolia.Create_Scripts.DatabasesExistsCheck.sql"), server);
				}
				catch (Exception)
				{
					exist = true;
				}
				if (!exist)
				{
					// The scripts run in this fixed order, with InsertInitialData last.
					foreach (string script in new[] { "Latest.cSupport_Archive", "Latest.cAsset", "Latest.cSurvey", "Latest.cSupport", "Latest.cSupport_Workflow", "InsertInitialData" })
					{
						SqlServices.ExecuteSQL(SqlServices.ReadScriptResource("Fenvolia.Create_Scripts." + script + ".sql"), server);
					}
				}
				// As the agent managers start: the connection strings, then the product's configuration.
				SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			}
		}

		/// <summary>
		/// Taking the fixture as a parameter makes xUnit build it before this class's tests; the
		/// instance itself is never used.
		/// </summary>
		public ProcedureTests(Databases databases)
		{
		}

		/// <summary>Runs the statement in cSupport and returns the first column of its first row.</summary>
		private static int Scalar(string sql)
		{
			using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				connection.Open();
				object value = command.ExecuteScalar();
				// A null or DBNull result gives 0, so batches that return no value can be run
				// through here as well; SCOPE_IDENTITY comes back as a decimal, which
				// Convert.ToInt32 narrows.
				return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
			}
		}

		private static int NewIncident(int assignee, int priority)
		{
			// Status 1 and a number built from NEWID make every call insert a distinct incident;
			// the value returned is its new ID.
			return Scalar(string.Format("INSERT INTO INCIDENTS (ID_ASSIGNEE, ID_STATUS, PRIORITY, NUMBER, DT_CREATED) VALUES ({0}, 1, {1}, N'T' + CONVERT(nvarchar(20), NEWID()), GETDATE()); SELECT SCOPE_IDENTITY()", assignee, priority));
		}

		[Fact]
		public void An_agreement_saved_with_its_flags_on_reads_them_back()
		{
			ServiceLevelAgreement sla = new ServiceLevelAgreement();
			sla.Name = "Flags " + Guid.NewGuid().ToString("N").Substring(0, 8);
			sla.IsDefault = false;
			sla.SundayStartTime = 0; sla.SundayEndTime = 2359;
			sla.MondayStartTime = 800; sla.MondayEndTime = 1700;
			sla.TuesdayStartTime = 800; sla.TuesdayEndTime = 1700;
			sla.WednesdayStartTime = 800; sla.WednesdayEndTime = 1700;
			sla.ThursdayStartTime = 800; sla.ThursdayEndTime = 1700;
			sla.FridayStartTime = 800; sla.FridayEndTime = 1700;
			sla.SaturdayStartTime = 0; sla.SaturdayEndTime = 2359;
			sla.DaysOpen = WeekDays.Monday | WeekDays.Friday;
			sla.EscalationType = EscalationTypes.None;
			sla.ApprovalRequired = true;
			sla.ChangeApprovalRequired = true;
			sla.IncludeResolutionInClosureNotification = true;

			ServiceLevelAgreementService.Save(sla, null, false);

			// Reading back by the identifier that Save filled in shows that the flag columns pass
			// through both the save and the get procedures.
			ServiceLevelAgreement read = ServiceLevelAgreementService.Get(sla.Identifier, new ServiceLevelAgreementLoadSpan(true));
			Assert.Equal(sla.Name, read.Name);
			Assert.False(read.IsDefault);
			Assert.True(read.ApprovalRequired);
			Assert.True(read.ChangeApprovalRequired);
			Assert.True(read.IncludeResolutionInClosureNotification);
			Assert.False(read.PendingDeletion);
		}

		[Fact]
		public void Load_balanced_routing_by_group_picks_the_member_with_the_lowest_load()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int group = Scalar("INSERT INTO GROUPS (GROUP_NAME, PENDING_DELETION) VALUES (N'LB " + tag + "', 0); SELECT SCOPE_IDENTITY()");
			int busy = Scalar("INSERT INTO REPS (FNAME, LNAME, LOGIN, IS_AVAILABLE, PENDING_DELETION) VALUES (N'Busy', N'" + tag + "', N'busy" + tag + "', 1, 0); SELECT SCOPE_IDENTITY()");
			int light = Scalar("INSERT INTO REPS (FNAME, LNAME, LOGIN, IS_AVAILABLE, PENDING_DELETION) VALUES (N'Light', N'" + tag + "', N'light" + tag + "', 1, 0); SELECT SCOPE_IDENTITY()");
			Scalar(string.Format("INSERT INTO REP_GROUPS (ID_MEMBER, ID_GROUP) VALUES ({0}, {2}); INSERT INTO REP_GROUPS (ID_MEMBER, ID_GROUP) VALUES ({1}, {2})", busy, light, group));
			// One emergency incident (weight 20) against two low ones (5 each).
			NewIncident(busy, 3);
			NewIncident(light, 0);
			NewIncident(light, 0);

			// With weights of 20 for Busy and 5 + 5 = 10 for Light, Light has the lower load and
			// comes first; both members are returned because the group has exactly two.
			DataSet candidates = new IncidentRoutingService().GetRoutingCandidates(IncidentRouteMethod.Group, true, group, new Incident(), true);

			DataRow chosen = candidates.Tables[0].Rows[0];
			Assert.Equal(light, (int)chosen["ID"]);
			Assert.Equal(group, (int)chosen["ID_GROUP"]);
			Assert.Equal(2, candidates.Tables[0].Rows.Count);
		}

		[Fact]
		public void An_incident_keeps_its_parent_and_the_parent_loses_a_child_removed_from_it()
		{
			int parent = NewIncident(1, 0);
			int kept = NewIncident(1, 0);
			int removed = NewIncident(1, 0);
			// One batch adds kept and removed as children of parent, then removes the relationship
			// of removed.
			Scalar(string.Format("EXEC INCIDENT_ADD_RELATIONSHIP {0}, {1}; EXEC INCIDENT_ADD_RELATIONSHIP {0}, {2}; EXEC INCIDENT_REMOVE_RELATIONSHIP {2}, 1", parent, kept, removed));

			IncidentLoadSpan span = new IncidentLoadSpan(false);
			// Only the parent is loaded, which is all that the assertions read.
			span.Parent.Load = true;
			Incident child = IncidentService.Get(kept, span);
			IncidentCollection children = IncidentCollectionService.GetImmediateChildren(new Incident(parent), new IncidentLoadSpan(false));

			Assert.Equal(parent, child.Parent.Identifier);
			Assert.Single(children);
			Assert.Equal(kept, children[0].Identifier);
			// A child whose relationship was removed comes back with a new, unsaved Parent object
			// rather than null.
			Assert.True(IncidentService.Get(removed, span).Parent.IsNew);
		}

		[Fact]
		public void Work_saved_to_an_incidents_rep_history_is_listed_apart_from_its_audit_and_counted()
		{
			string number = "W" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			// Only NUMBER is set: the history entries are keyed by the incident number, while the
			// time total is looked up by the ID.
			int incident = Scalar("INSERT INTO INCIDENTS (NUMBER) VALUES (N'" + number + "'); SELECT SCOPE_IDENTITY()");
			using (HistoryProxyService history = new HistoryProxyService())
			{
				HistoryEntryData work = new HistoryEntryData();
				work.IncidentNumber = number;
				work.RepID = 1;
				work.DateCreated = DateTime.Now;
				work.Entry = "Replaced the drive.";
				work.TimeWorked = 25;
				history.SaveEntryToHistory(HistoryTypes.IncidentRep, work);
				HistoryEntryData audit = new HistoryEntryData();
				audit.IncidentNumber = number;
				audit.DateCreated = DateTime.Now;
				audit.Entry = "- Status changed.";
				history.SaveEntryToHistory(HistoryTypes.IncidentAudit, audit);

				// The rep listing returns only the work entry and not the audit entry; the
				// IncidentAll listing returns both, giving 1 row and 2 rows.
				DataTable entries = history.GetHistoryEntries(HistoryTypes.IncidentRep, number).Tables[0];

				Assert.Single(entries.Rows);
				Assert.Equal("Replaced the drive.", entries.Rows[0]["ENTRY"]);
				Assert.Equal(2, history.GetHistoryEntries(HistoryTypes.IncidentAll, number).Tables[0].Rows.Count);
			}
			using (IncidentProxyService incidents = new IncidentProxyService())
			{
				// The total is 25 because the work entry is the only one carrying time.
				Assert.Equal(25, incidents.GetTotalTimeWorkedForIncident(incident));
			}
		}

		[Fact]
		public void An_incidents_history_filter_shows_audit_customer_work_and_work_together_and_counts_them()
		{
			// The audit and customer work branches give NULL AS TIME_WORKED, typed by the work branch as SQL Server types it;
			// the count is the SUM of the branches' counts, an int as SQL Server gives it.
			string number = "H" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			int incident = Scalar("INSERT INTO INCIDENTS (NUMBER) VALUES (N'" + number + "'); SELECT SCOPE_IDENTITY()");
			// One row goes into each of the three history tables, and only the rep work row has
			// TIME_WORKED and an owner.
			Scalar("INSERT INTO INCIDENT_AUDIT_HISTORY (INCIDENT_NUMBER, ENTRY, DT_CREATED) VALUES (N'" + number + "', N'Opened', GETDATE()); " +
				"INSERT INTO CUSTOMER_WORK_HISTORY (INCIDENT_NUMBER, ENTRY, DT_CREATED) VALUES (N'" + number + "', N'Called', GETDATE()); " +
				"INSERT INTO REP_WORK_HISTORY (INCIDENT_NUMBER, ENTRY, DT_CREATED, TIME_WORKED, ID_OWNER) VALUES (N'" + number + "', N'Fixed', GETDATE(), 15, 1)");

			List<IHistoryContainer> entries = HistoryCollectionService.Get(incident, number, Fenvolia.cSupport.Enums.SupportedHistoryEntities.Incident,
				Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory | Fenvolia.cSupport.Enums.HistoryTypes.CustomerWorkHistory | Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory, 0, 10);

			Assert.Equal(3, entries.Count);
			// Counting the audit and rep work types only gives 2, which leaves the customer work
			// row out.
			Assert.Equal(2, HistoryCollectionService.GetCount(incident, number, Fenvolia.cSupport.Enums.SupportedHistoryEntities.Incident, Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory | Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory));
			Assert.Contains(entries, e => e.Entry == "Fixed" && e.TimeWorked == 15);
		}

		[Fact]
		public void Work_saved_to_a_purchases_rep_history_is_listed_in_its_history()
		{
			// The purchase number is saved as a char(50) parameter, blank-padded; the history finds it with = 'number', which ignores the blanks.
			string number = "P" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			PurchaseWorkHistory work = new PurchaseWorkHistory();
			work.PurchaseNumber = number;
			work.CreatedDate = DateTime.Now;
			work.Entry = "Ordered the toner.";
			work.TimeWorked = 10;
			work.Owner = new SupportRepresentative(1);
			PurchaseWorkHistoryService.Save(work);

			// The ID argument is 0 here, so the match rests on the purchase number.
			List<IHistoryContainer> entries = HistoryCollectionService.Get(0, number, Fenvolia.cSupport.Enums.SupportedHistoryEntities.Purchase, Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory, 0, 10);

			Assert.Contains(entries, e => e.Entry == "Ordered the toner." && e.TimeWorked == 10);
		}

		[Fact]
		public void A_new_database_has_the_scheduled_change_status_that_a_change_schedule_takes()
		{
			ChangeStatusLoadSpan span = new ChangeStatusLoadSpan(false);
			// The type of each status is loaded along with it so that the collection can be
			// filtered to the Scheduled type.
			span.Type.Load = true;

			Assert.NotEmpty(ChangeStatusCollectionService.Get(span, ChangeStatusTypes.Scheduled));
		}

		/// <summary>
		/// Saves a workflow template step with fixed defaults (status 1, manual routing, available
		/// to reps) and returns the new ID. None with -1 makes a top-level template, AddChild puts
		/// the step under related, and Insert places it between related and related's parent, as
		/// the levels in the test below show.
		/// </summary>
		private static int SaveStep(WorkflowTemplateProxyService proxy, string name, int dependency, TemplateCreationMethod method, int related)
		{
			WorkflowTemplateData template = new WorkflowTemplateData();
			template.Name = name;
			template.ShortDescription = name;
			template.DependencyID = dependency;
			template.Status = new IncidentStatus(1);
			template.DefaultMapping = new UrgencyImpactMapping();
			template.AvailableToReps = true;
			template.LoadBalancedRouteMethod = IncidentRouteMethod.Manual;
			return proxy.SaveWorkflowTemplate(template, method, related);
		}

		[Fact]
		public void A_workflow_template_tree_lists_its_steps_in_order_with_their_level_and_dependency()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			using (WorkflowTemplateProxyService proxy = new WorkflowTemplateProxyService())
			{
				// The steps are built as top, then first and second as children with second
				// depending on first, then above inserted over first.
				int top = SaveStep(proxy, "Top " + tag, 0, TemplateCreationMethod.None, -1);
				int first = SaveStep(proxy, "First " + tag, 0, TemplateCreationMethod.AddChild, top);
				int second = SaveStep(proxy, "Second " + tag, first, TemplateCreationMethod.AddChild, top);
				int above = SaveStep(proxy, "Above " + tag, 0, TemplateCreationMethod.Insert, first);

				// The reader's rows in their order: ID, name, level, dependency ID and name.
				List<object[]> tree = new List<object[]>();
				using (IDataReader reader = proxy.GetAllTemplatesAndHierarchies())
				{
					while (reader.Read())
					{
						// Column 1 is the name; the tag suffix skips the rows of other runs.
						if (reader.GetString(1).EndsWith(tag))
						{
							object[] row = new object[5];
							reader.GetValues(row);
							tree.Add(row);
						}
					}
				}

				// Traced: the top is at level 0, above at 1, first now under above at 2, and
				// second still at 1.
				Assert.Equal(new object[] { top, above, first, second }, tree.ConvertAll(row => row[0]));
				Assert.Equal(new object[] { 0, 1, 2, 1 }, tree.ConvertAll(row => row[2]));
				// Column 4 of second's row is the name of the step it depends on.
				Assert.Equal("First " + tag, tree[3][4]);
				// A top-level save that reuses an existing step's name is refused.
				Assert.Throws<Fenvolia.Exceptions.DuplicateEntryException>(() => SaveStep(proxy, "Second " + tag, 0, TemplateCreationMethod.None, -1));
			}
		}

		[Fact]
		public void A_workflow_step_waits_for_the_closure_of_the_step_it_depends_on()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int top, first, second;
			using (WorkflowTemplateProxyService proxy = new WorkflowTemplateProxyService())
			{
				top = SaveStep(proxy, "Top " + tag, 0, TemplateCreationMethod.None, -1);
				first = SaveStep(proxy, "First " + tag, 0, TemplateCreationMethod.AddChild, top);
				second = SaveStep(proxy, "Second " + tag, first, TemplateCreationMethod.AddChild, top);
			}
			int root = NewIncident(1, 1);
			// Applying the top template to root builds the hierarchy: first gets an incident at
			// once, and second waits on first.
			Scalar(string.Format("EXEC INCIDENT_APPLY_TEMPLATE {0}, {1}, 1, 0", top, root));

			DataTable waiting;
			using (IncidentProxyService incidents = new IncidentProxyService())
			{
				waiting = incidents.GetRelatedIncidents("hierarchy", root).Tables[0];
			}
			// The third row is the waiting step: it has no incident yet, and its dependency
			// summary names first.
			Assert.Equal(3, waiting.Rows.Count);
			Assert.Equal(DBNull.Value, waiting.Rows[2]["ID_INCIDENT"]);
			Assert.Equal("First " + tag, waiting.Rows[2]["DEPENDENCY_SUMMARY"]);

			int firstIncident = (int)waiting.Rows[1]["ID_INCIDENT"];
			// Status 2 is written directly, then the dependency update is run. The next check
			// shows that this creates the waiting step's incident from the second template.
			Scalar("UPDATE INCIDENTS SET ID_STATUS = 2 WHERE ID = " + firstIncident);
			IncidentService.UpdateWorkflowDependencies(new Incident(firstIncident), true);

			using (IncidentProxyService incidents = new IncidentProxyService())
			{
				DataRow made = incidents.GetRelatedIncidents("hierarchy", root).Tables[0].Rows[2];
				Assert.NotEqual(DBNull.Value, made["ID_INCIDENT"]);
				Assert.Equal(second, Scalar("SELECT ID_TEMPLATE FROM INCIDENTS WHERE ID = " + made["ID_INCIDENT"]));
			}
		}
	}
}
