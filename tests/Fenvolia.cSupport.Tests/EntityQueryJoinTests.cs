/*
 * Checks the queries that collection services build from entity queries, raw conditions and id
 * lists, against a database fixture shared by the class. Each test inserts rows with raw SQL,
 * calls a service and compares the returned numbers, names or identifiers. Most tests pair a row
 * that should come back with one that should not, often a row pending deletion, so a wrong join or
 * a condition escaping its parentheses shows as an extra or missing row. Counts are compared with
 * figures read from the database, since the setup and other tests add rows too.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Lists of changes, configuration items, groups, reps, companies, statuses, change types, agreements and incidents asked for with an entity query or an id list, on the databases that the setup's scripts create.
	/// </summary>
	public class EntityQueryJoinTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public EntityQueryJoinTests(AgentDatabase db)
		{
			this.db = db;
			Assert.True(db.Manager.LoadConfiguration());
		}

		private int Id(string sql, params object[] args)
		{
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		[Fact]
		public void Changes_filtered_on_the_previous_assignee_and_then_the_assignee_are_found()
		{
			int previous = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ada', 'Moss', 'amoss')");
			int assignee = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ben', 'Hart', 'bhart')");
			// @p0 is the assignee and @p1 the previous assignee, two distinct reps.
			this.Id("INSERT INTO [CHANGES] ([NUMBER], [ID_ASSIGNEE], [ID_ASSIGNEE_OLD]) VALUES ('CHG-77', @p0, @p1)", assignee, previous);

			EntityQuery query = new EntityQuery();
			// The two filters target different rep columns of one change; if the second reused the
			// first's join, it would need one rep to be both, and CHG-77 would not be found.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PreviousAssignee.Identifier", EntityQuery.SearchFilterCondition.Is, previous));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Assignee.Identifier", EntityQuery.SearchFilterCondition.Is, assignee));
			ChangeLoadSpan span = new ChangeLoadSpan(false);
			span.Number.Load = true;
			ChangeCollection changes = ChangeCollectionService.Get(query, span);

			// The assignee's join is its own, though its alias begins the previous assignee's.
			Assert.Equal(new[] { "CHG-77" }, changes.Cast<Change>().Select(c => c.Number).ToArray());
		}

		[Fact]
		public void Configuration_items_counted_twice_with_one_query_leave_out_those_pending_deletion_both_times()
		{
			this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [PENDING_DELETION]) VALUES ('Printer-01', 0), ('Printer-02', 1)");
			// Read from the table rather than fixed at 1, because the setup and other tests
			// sharing the fixture may add configuration items.
			int expected = Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CONFIGURATION_ITEMS] WHERE [PENDING_DELETION] = 0"));

			EntityQuery query = new EntityQuery();

			// The same query object is counted twice; equal results show the first call leaves
			// nothing in it that changes the second count.
			Assert.Equal(expected, ConfigurationItemCollectionService.GetCount(query, false));
			Assert.Equal(expected, ConfigurationItemCollectionService.GetCount(query, false));
		}

		[Fact]
		public void Groups_asked_for_with_an_or_condition_leave_out_those_pending_deletion()
		{
			this.db.Scalar("INSERT INTO [GROUPS] ([GROUP_NAME], [PENDING_DELETION], [GROUP_TYPE]) VALUES ('Night desk', 1, 0), ('Day desk', 0, 0)");

			// The group pickers set the condition to the names they look for.
			GroupLoadSpan span = new GroupLoadSpan(false);
			span.Name.Load = true;
			// AND binds tighter than OR in SQL, so a pending-deletion test appended without
			// parentheses would let 'Night desk' through on the first operand; getting only 'Day
			// desk' shows the test covers both names.
			GroupCollection groups = GroupCollectionService.Get(Where("GROUPS.GROUP_NAME = 'Night desk' OR GROUPS.GROUP_NAME = 'Day desk'"), span, false);

			Assert.Equal(new[] { "Day desk" }, groups.Cast<Group>().Select(g => g.Name).ToArray());
		}

		[Fact]
		public void Configuration_items_asked_for_with_an_or_condition_leave_out_those_pending_deletion()
		{
			this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [PENDING_DELETION]) VALUES ('Scanner-01', 1), ('Scanner-02', 0)");

			ConfigurationItemLoadSpan span = new ConfigurationItemLoadSpan(false);
			span.Name.Load = true;
			ConfigurationItemCollection items = ConfigurationItemCollectionService.Get(Where("CONFIGURATION_ITEMS.NAME = 'Scanner-01' OR CONFIGURATION_ITEMS.NAME = 'Scanner-02'"), span, false);

			Assert.Equal(new[] { "Scanner-02" }, items.Cast<ConfigurationItem>().Select(i => i.Name).ToArray());
		}

		[Fact]
		public void Reps_companies_statuses_change_types_and_agreements_asked_for_with_an_or_condition_leave_out_those_pending_deletion()
		{
			// For each table: a row pending deletion, then one that is not; only the second is to come back.
			Func<string, int[]> rows = table => new[] { 1, 0 }.Select(pending => this.Id(string.Format("INSERT INTO [{0}] ([PENDING_DELETION]) VALUES (@p0)", table), pending)).ToArray();
			// For ids 12 and 13 of REPS this builds 'REPS.ID = 12 OR REPS.ID = 13'.
			Func<string, int[], EntityQuery> either = (table, ids) => Where(string.Format("{0}.ID = {1} OR {0}.ID = {2}", table, ids[0], ids[1]));

			int[] reps = rows("REPS"), companies = rows("COMPANIES"), incidentStatuses = rows("INCIDENT_STATUSES"), changeStatuses = rows("CHANGE_STATUSES"), changeTypes = rows("CHANGE_TYPES"), agreements = rows("SLA");

			Assert.Equal(new[] { reps[1] }, SupportRepresentativeCollectionService.Get(either("REPS", reps), new SupportRepresentativeLoadSpan(false), false).Cast<SupportRepresentative>().Select(e => e.Identifier).ToArray());
			Assert.Equal(new[] { companies[1] }, CompanyCollectionService.Get(either("COMPANIES", companies), new CompanyLoadSpan(false), false).Cast<Company>().Select(e => e.Identifier).ToArray());
			// Companies are checked through a second overload too, which takes an int in place of
			// the bool.
			Assert.Equal(new[] { companies[1] }, CompanyCollectionService.Get(either("COMPANIES", companies), new CompanyLoadSpan(false), 30).Cast<Company>().Select(e => e.Identifier).ToArray());
			Assert.Equal(new[] { incidentStatuses[1] }, IncidentStatusCollectionService.Get(either("INCIDENT_STATUSES", incidentStatuses), new IncidentStatusLoadSpan(false), false).Cast<IncidentStatus>().Select(e => e.Identifier).ToArray());
			Assert.Equal(new[] { changeStatuses[1] }, ChangeStatusCollectionService.Get(either("CHANGE_STATUSES", changeStatuses), new ChangeStatusLoadSpan(false), false).Cast<ChangeStatus>().Select(e => e.Identifier).ToArray());
			Assert.Equal(new[] { changeTypes[1] }, CustomChangeTypeCollectionService.Get(either("CHANGE_TYPES", changeTypes), new CustomChangeTypeLoadSpan(false), false).Cast<CustomChangeType>().Select(e => e.Identifier).ToArray());
			Assert.Equal(new[] { agreements[1] }, ServiceLevelAgreementCollectionService.Get(either("SLA", agreements), new ServiceLevelAgreementLoadSpan(false), false).Cast<ServiceLevelAgreement>().Select(e => e.Identifier).ToArray());
		}

		[Fact]
		public void Configuration_items_of_a_relationships_types_keep_the_condition_they_are_asked_for_with()
		{
			int type = this.Id("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME]) VALUES ('Router')");
			this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [ID_CONFIGURATION_ITEM_TYPE], [PENDING_DELETION]) VALUES ('Router-01', @p0, 0), ('Router-02', @p0, 0)", type);
			// One relationship row whose relationship id and type id are both the type's id, the
			// value passed to the service below.
			this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPE_RELATIONSHIPS] ([ID_CMDB_RELATIONSHIP], [ID_CONFIGURATION_ITEM_TYPE]) VALUES (@p0, @p0)", type);

			ConfigurationItemLoadSpan span = new ConfigurationItemLoadSpan(false);
			span.Name.Load = true;
			// Both routers are of the type, so only the condition naming Router-01 narrows the
			// result; the count below must agree, 1 rather than 2.
			ConfigurationItemCollection items = ConfigurationItemCollectionService.GetByTypesAssociatedRelationships(Where("CONFIGURATION_ITEMS.NAME = 'Router-01'"), span, type);

			Assert.Equal(new[] { "Router-01" }, items.Cast<ConfigurationItem>().Select(i => i.Name).ToArray());
			Assert.Equal(1, ConfigurationItemCollectionService.GetCountByTypesAssociatedRelationships(Where("CONFIGURATION_ITEMS.NAME = 'Router-01'"), type));
		}

		/// <summary>A query with the given condition, as the pickers set it (CustomWhereCondition is internal).</summary>
		private static EntityQuery Where(string condition)
		{
			EntityQuery query = new EntityQuery();
			// Sets the non-public instance property by reflection; if it were renamed, GetProperty
			// would return null and SetValue would throw a NullReferenceException.
			typeof(EntityQuery).GetProperty("CustomWhereCondition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(query, condition);
			return query;
		}

		[Fact]
		public void Incidents_asked_for_by_an_id_list_with_no_number_are_none()
		{
			IncidentLoadSpan span = new IncidentLoadSpan(false);
			span.Number.Load = true;

			// Neither 'none' nor 'x' is a numeric id, and the expected result is an empty
			// collection rather than an exception.
			IncidentCollection incidents = IncidentCollectionService.GetByIds(span, IncidentStatusTypes.Open, "none, x");

			Assert.Empty(incidents.Cast<Incident>());
		}

		[Fact]
		public void Reps_counted_twice_with_one_query_leave_out_those_pending_deletion_both_times()
		{
			this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN], [PENDING_DELETION]) VALUES ('Cara', 'Lind', 'clind', 0), ('Dan', 'Roe', 'droe', 1)");
			int expected = Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [REPS] WHERE [PENDING_DELETION] != 1"));

			EntityQuery query = new EntityQuery();

			Assert.Equal(expected, SupportRepresentativeCollectionService.GetCount(query));
			Assert.Equal(expected, SupportRepresentativeCollectionService.GetCount(query));
		}

		[Fact]
		public void Incidents_offered_to_a_problem_leave_out_only_those_already_related_to_it()
		{
			int problem = this.Id("INSERT INTO [PROBLEMS] ([NUMBER]) VALUES ('PRB-81')");
			int other = this.Id("INSERT INTO [PROBLEMS] ([NUMBER]) VALUES ('PRB-82')");
			// Both incidents take the lowest status id of TYPE 1, so they differ only in the
			// problem they are related to.
			int related = this.Id("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS]) SELECT 'INC-81', MIN([ID]) FROM [INCIDENT_STATUSES] WHERE [TYPE] = 1");
			int relatedToOther = this.Id("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS]) SELECT 'INC-82', MIN([ID]) FROM [INCIDENT_STATUSES] WHERE [TYPE] = 1");
			// INC-81 is related to PRB-81, the problem asked about, and INC-82 to PRB-82; only
			// INC-81 must be left out.
			this.db.Scalar("INSERT INTO [PROBLEM_RELATED_INCIDENTS] ([ID_INCIDENT], [ID_PROBLEM]) VALUES (@p0, @p1), (@p2, @p3)", related, problem, relatedToOther, other);

			// As the related documents dialog lists the open incidents a problem can take on.
			AuthorizationRoles roles = new AuthorizationRoles();
			roles.Add(PermissionRoleTypes.Incident_View_All);
			IncidentLoadSpan span = new IncidentLoadSpan(false);
			span.Number.Load = true;
			IncidentCollection offered = IncidentCollectionService.GetUnassociatedIncidentsForWorkItem(new Problem(problem), span, roles, new SupportRepresentative(1), IncidentStatusTypes.Open);

			string[] numbers = offered.Cast<Incident>().Select(i => i.Number).ToArray();
			// Contains and DoesNotContain replace an exact list because other open incidents in
			// the shared database may be offered as well; INC-82 must stay since its relation is
			// to another problem.
			Assert.Contains("INC-82", numbers);
			Assert.DoesNotContain("INC-81", numbers);
		}
	}
}
