/*
 * Checks which dashboards the service offers a rep who belongs to no group. It adds a rep, a
 * dashboard given only to the Support group and a dashboard shared with that rep alone. It then
 * asks the service with load spans built as the tab menu builds them. The names are sorted before
 * comparing because the service's order isn't asserted.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The dashboards that the desktop's tab menu offers a rep, on the databases that the setup's scripts create.
	/// </summary>
	public class DashboardTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public DashboardTests(AgentDatabase db)
		{
			this.db = db;
			// Every test of the class fails here first if the configuration can't be loaded from
			// the shared database.
			Assert.True(db.Manager.LoadConfiguration());
		}

		private int Id(string sql, params object[] args)
		{
			// SCOPE_IDENTITY in the same batch returns the identity the insert just made; SQL
			// Server gives it as a decimal, hence the conversion.
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		[Fact]
		public void A_rep_in_no_group_is_offered_the_team_dashboards_and_those_shared_with_him()
		{
			int rep = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Noel', 'Grey', 'ngrey')");
			int support = this.Id("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [ID_AUTHOR]) SELECT 'Support only', 0, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'");
			// The Support-only dashboard goes to the Support group alone, so the new rep, who is
			// in no group, must not be offered it.
			this.db.Scalar("INSERT INTO [GROUP_DASHBOARDS] ([ID_GROUP], [ID_DASHBOARD]) SELECT [ID], @p0 FROM [GROUPS] WHERE [GROUP_NAME] = 'Support'", support);
			int shared = this.Id("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [ID_AUTHOR]) SELECT 'Shared with Noel', 0, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'");
			this.db.Scalar("INSERT INTO [REP_ACCESS_DASHBOARDS] ([ID_REP], [ID_DASHBOARD]) VALUES (@p0, @p1)", rep, shared);

			// As TabMenu lists the dashboards the rep has not chosen yet.
			SupportRepresentativeLoadSpan repSpan = new SupportRepresentativeLoadSpan(false);
			// Spans built with false are switched on field by field: the rep brings his groups and
			// dashboards, and each offered dashboard brings only its name.
			repSpan.Groups.Load = true;
			repSpan.Dashboards.Load = true;
			NewDashboardLoadSpan dashboardSpan = new NewDashboardLoadSpan(false);
			dashboardSpan.Name.Load = true;
			NewDashboardCollection offered = NewDashboardCollectionService.GetAvailableDashboardsForRep(new SupportRepresentative(rep, repSpan), dashboardSpan);

			// Default comes from the setup's data along with the dashboard shared with Noel;
			// Support only is absent because it is tied to a group he isn't in.
			Assert.Equal(new[] { "Default", "Shared with Noel" }, offered.Cast<NewDashboard>().Select(d => d.Name).OrderBy(n => n).ToArray());
		}
	}
}
