/*
 * Exercises the dashboard, query and gauge services against one database fixture shared by every
 * test in the class. Each test inserts its own reps, groups, rows and views with raw SQL, builds
 * entities and load spans the way the desktop screens do, and checks the names or counts the
 * services return. The data outlives a single test, so each test uses its own logins, names and
 * view names; CREATE VIEW would fail if a view name were reused.
 */
using System;
using System.Data;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The dashboards that the desktop's tab menu offers a rep, the queries listed for a rep and the counts of gauges and alerts, on the databases that the setup's scripts create.
	/// </summary>
	public class DashboardTests : IClassFixture<AgentDatabase>
	{
		/// <summary>
		/// Shared by all tests of the class through IClassFixture, so rows inserted by one test
		/// stay visible to the others.
		/// </summary>
		private readonly AgentDatabase db;

		public DashboardTests(AgentDatabase db)
		{
			this.db = db;
			// xUnit builds a new instance for every test, so the configuration is loaded and
			// asserted before each one; a false result fails the test before any service runs.
			Assert.True(db.Manager.LoadConfiguration());
		}

		private int Id(string sql, params object[] args)
		{
			// Runs the insert and SCOPE_IDENTITY in one batch so the identity comes from the same
			// scope, and converts the numeric result to int; after an INSERT ... SELECT that adds
			// several rows it is the last identity. The args fill @p0, @p1 and so on in order.
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		/// <summary>
		/// A query of the view as the query designer saves it: the column counted, and the assignee column (joined as t1 on
		/// ID_ASSIGNEE) filtered on the rep filters given.
		/// </summary>
		private static Query QueryFilteredOnTheAssignee(string viewName, string countedColumn, params SupportRepQueryFilter[] filters)
		{
			Query query = new Query();
			query.ViewName = viewName;
			query.QueryDefinition = new QueryDefinition();
			QueryColumn counted = new QueryColumn();
			counted.ColumnAlias = countedColumn;
			query.QueryDefinition.Columns.Add(counted);
			QueryColumn assignee = new QueryColumn();
			assignee.ColumnAlias = "Assignee";
			assignee.TableName = "t1";
			assignee.FilterType = QueryFilter.FilterTypes.SupportRep;
			assignee.Filters.AddRange(filters);
			query.QueryDefinition.Columns.Add(assignee);
			// The join links child t1 to parent t0 through ID_ASSIGNEE; the views in these tests
			// expose that column as t0ID_ASSIGNEE, the parent alias followed by the identifier, so
			// every view built for this helper needs a column of that name.
			QueryJoin join = new QueryJoin();
			join.ChildAlias = "t1";
			join.ParentAlias = "t0";
			join.ParentRelationalIdentifier = "ID_ASSIGNEE";
			query.QueryDefinition.Joins.Add(join);
			return query;
		}

		/// <summary>
		/// Noel is in no group, so the dashboard shared only with the 'Support' group must be left
		/// out, while the one shared with him directly and 'Default', which this test does not
		/// insert, must be offered.
		/// </summary>
		[Fact]
		public void A_rep_in_no_group_is_offered_the_team_dashboards_and_those_shared_with_him()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Noel', 'Grey', 'ngrey')");
			// A non-team dashboard authored by the 'admin' rep; the INSERT ... SELECT adds a row
			// only if such a rep exists.
			int support = this.Id("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [ID_AUTHOR]) SELECT 'Support only', 0, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'");
			this.db.Scalar("INSERT INTO [GROUP_DASHBOARDS] ([ID_GROUP], [ID_DASHBOARD]) SELECT [ID], @p0 FROM [GROUPS] WHERE [GROUP_NAME] = 'Support'", support);
			int shared = this.Id("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [ID_AUTHOR]) SELECT 'Shared with Noel', 0, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'");
			this.db.Scalar("INSERT INTO [REP_ACCESS_DASHBOARDS] ([ID_REP], [ID_DASHBOARD]) VALUES (@p0, @p1)", rep, shared);

			// As TabMenu lists the dashboards the rep has not chosen yet.
			SupportRepresentativeLoadSpan repSpan = new SupportRepresentativeLoadSpan(false);
			repSpan.Groups.Load = true;
			repSpan.Dashboards.Load = true;
			NewDashboardLoadSpan dashboardSpan = new NewDashboardLoadSpan(false);
			dashboardSpan.Name.Load = true;
			NewDashboardCollection offered = NewDashboardCollectionService.GetAvailableDashboardsForRep(new SupportRepresentative(rep, repSpan), dashboardSpan);

			// Sorted by name so the assertion does not depend on the order the service returns.
			Assert.Equal(new[] { "Default", "Shared with Noel" }, offered.Cast<NewDashboard>().Select(d => d.Name).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void A_query_shared_with_two_of_the_reps_groups_and_with_another_rep_is_listed_once()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Olga', 'Berg', 'oberg')");
			int other = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Piet', 'Vos', 'pvos')");
			this.db.Scalar("INSERT INTO [REP_GROUPS] ([ID_MEMBER], [ID_GROUP]) SELECT @p0, [ID] FROM [GROUPS] WHERE [GROUP_NAME] IN ('Administrators', 'Support')", rep);
			int shared = this.Id("INSERT INTO [QUERIES] ([NAME], [TEAM_QUERY], [ID_AUTHOR]) SELECT 'Open printers', 0, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'");
			this.db.Scalar("INSERT INTO [GROUP_QUERIES] ([ID_GROUP], [ID_QUERY]) SELECT [ID], @p0 FROM [GROUPS] WHERE [GROUP_NAME] IN ('Administrators', 'Support')", shared);
			// The rows are (Olga, query) and (Piet, query): Olga reaches the query three ways,
			// through two groups and directly, and the listing must still hold it once.
			this.db.Scalar("INSERT INTO [REP_QUERIES] ([ID_REP], [ID_QUERY]) VALUES (@p0, @p1), (@p2, @p1)", rep, shared, other);

			// As the favourite views and the query picker list the queries the rep may open.
			SupportRepresentativeLoadSpan repSpan = new SupportRepresentativeLoadSpan(false);
			repSpan.Groups.Load = true;
			QueryLoadSpan querySpan = new QueryLoadSpan(false);
			querySpan.DisplayName.Load = true;
			QueryCollection listed = QueryCollectionService.Get(querySpan, new SupportRepresentative(rep, repSpan));

			// Exactly one entry is expected, so a duplicate from any of the three paths fails the
			// test.
			Assert.Equal(new[] { "Open printers" }, listed.Cast<Query>().Select(q => q.DisplayName).ToArray());
		}

		[Fact]
		public void A_total_gauge_by_month_counts_the_rows_of_a_query_filtered_on_me()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ivy', 'Reed', 'ireed')");
			// Two incidents are Ivy's and one is unassigned, all created now so they fall in the
			// current month; filtered on Me the count is 2, and INC-93 must not be counted.
			this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [DT_CREATED]) VALUES ('INC-91', @p0, GETDATE()), ('INC-92', @p0, GETDATE()), ('INC-93', NULL, GETDATE())", rep);
			// The view renames DT_CREATED to Created, the counted column, and ID_ASSIGNEE to the
			// t0ID_ASSIGNEE the helper's join expects.
			this.db.Scalar("CREATE VIEW [GAUGE_INCIDENTS] AS SELECT [ID], [DT_CREATED] AS [Created], [ID_ASSIGNEE] AS [t0ID_ASSIGNEE] FROM [INCIDENTS]");

			// As the query designer saves a query whose assignee column is filtered on "Me".
			Query query = QueryFilteredOnTheAssignee("GAUGE_INCIDENTS", "Created", new SupportRepQueryFilter(QueryFilter.FilterConditions.Me, QueryFilter.FilterCombinationTypes.And));

			// As a dashboard's total gauge, shown by month, counts.
			DataSet counted = QueryResultsService.GetGaugeCount(query, "Created", "", new SupportRepresentative(rep), DatePart.Month, true);

			// The COUNT column is unboxed straight to int, so it must come back as an Int32.
			Assert.Equal(2, (int)counted.Tables[0].Rows[0]["COUNT"]);
		}

		[Fact]
		public void A_gauge_on_a_value_counts_only_its_rows_assigned_to_me_or_my_groups()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Jon', 'Lake', 'jlake')");
			int mate = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Kim', 'Lake', 'klake')");
			int group = this.Id("INSERT INTO [GROUPS] ([GROUP_NAME], [PENDING_DELETION], [GROUP_TYPE]) VALUES ('Lake desk', 0, 0)");
			this.db.Scalar("INSERT INTO [REP_GROUPS] ([ID_MEMBER], [ID_GROUP]) VALUES (@p0, @p2), (@p1, @p2)", rep, mate, group);
			// INC-781 is Jon's, INC-782 and INC-783 are Kim's; Me or My Groups puts all three in
			// scope, and the value 'Phone' leaves INC-781 and INC-782, so 2.
			this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [SOURCE]) VALUES ('INC-781', @p0, 'Phone'), ('INC-782', @p1, 'Phone'), ('INC-783', @p1, 'Mail')", rep, mate);
			this.db.Scalar("CREATE VIEW [GAUGE_LAKE_INCIDENTS] AS SELECT [ID], [SOURCE] AS [Source], [ID_ASSIGNEE] AS [t0ID_ASSIGNEE] FROM [INCIDENTS]");

			// The assignee column is filtered on "Me" or "My Groups".
			Query query = QueryFilteredOnTheAssignee("GAUGE_LAKE_INCIDENTS", "Source", new SupportRepQueryFilter(QueryFilter.FilterConditions.Me, QueryFilter.FilterCombinationTypes.Or), new SupportRepQueryFilter(QueryFilter.FilterConditions.MyGroups, QueryFilter.FilterCombinationTypes.Or));

			// Passes the value 'Phone' and false, where the total gauges pass an empty value and
			// true.
			DataSet counted = QueryResultsService.GetGaugeCount(query, "Source", "Phone", new SupportRepresentative(rep), false);

			Assert.Equal(2, (int)counted.Tables[0].Rows[0]["COUNT"]);
		}

		[Fact]
		public void A_total_gauge_counts_the_rows_of_a_query_filtered_on_my_groups_or_me()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Lea', 'Moor', 'lmoor')");
			int mate = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Max', 'Moor', 'mmoor')");
			int group = this.Id("INSERT INTO [GROUPS] ([GROUP_NAME], [PENDING_DELETION], [GROUP_TYPE]) VALUES ('Moor desk', 0, 0)");
			this.db.Scalar("INSERT INTO [REP_GROUPS] ([ID_MEMBER], [ID_GROUP]) VALUES (@p0, @p2), (@p1, @p2)", rep, mate, group);
			// INC-981 is Lea's and INC-982 her group mate's; with MyGroups first and Me second
			// both are counted, 2, where Me alone would give 1.
			this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE]) VALUES ('INC-981', @p0), ('INC-982', @p1)", rep, mate);
			this.db.Scalar("CREATE VIEW [GAUGE_MOOR_INCIDENTS] AS SELECT [ID], [NUMBER] AS [Number], [ID_ASSIGNEE] AS [t0ID_ASSIGNEE] FROM [INCIDENTS]");

			// The assignee column is filtered on "My Groups", then on "Me".
			Query query = QueryFilteredOnTheAssignee("GAUGE_MOOR_INCIDENTS", "Number", new SupportRepQueryFilter(QueryFilter.FilterConditions.MyGroups, QueryFilter.FilterCombinationTypes.Or), new SupportRepQueryFilter(QueryFilter.FilterConditions.Me, QueryFilter.FilterCombinationTypes.Or));

			DataSet counted = QueryResultsService.GetGaugeCount(query, "Number", "", new SupportRepresentative(rep), true);

			Assert.Equal(2, (int)counted.Tables[0].Rows[0]["COUNT"]);
		}

		[Fact]
		public void An_alert_on_a_value_with_an_apostrophe_counts_the_rows_holding_it()
		{
			// The doubled quote is the SQL literal for O'Neil; two rows hold it, and 'Neil' is a
			// third that must not be counted.
			this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME]) VALUES ('Rose', 'O''Neil'), ('Sean', 'O''Neil'), ('Tom', 'Neil')");
			this.db.Scalar("CREATE VIEW [GAUGE_CUSTOMERS] AS SELECT [ID], [LNAME] AS [LastName] FROM [CUSTOMERS]");

			Query query = new Query();
			query.ViewName = "GAUGE_CUSTOMERS";
			query.QueryDefinition = new QueryDefinition();
			QueryColumn lastName = new QueryColumn();
			lastName.ColumnAlias = "LastName";
			query.QueryDefinition.Columns.Add(lastName);
			Alert alert = new Alert();
			alert.Query = query;
			alert.CountColumn = "LastName";
			alert.ColumnValue = "O'Neil";
			alert.Assignee = new SupportRepresentative(1);
			alert.DatePart = DatePart.Null;

			// CurrentValue reads the count through the alert's query, count column and unescaped
			// value set above; 2 is the number of O'Neil rows.
			Assert.Equal(2, alert.CurrentValue);
		}
	}
}
