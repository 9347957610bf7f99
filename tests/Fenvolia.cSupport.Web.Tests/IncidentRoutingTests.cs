using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// An incident routed to another rep as the incident page saves it (IncidentService.Save), on the
	/// databases that the setup's scripts create: the assignee and the route history it keeps.
	/// </summary>
	public class IncidentRoutingTests : IClassFixture<WebDatabase>
	{
		private readonly WebDatabase database;

		public IncidentRoutingTests(WebDatabase database)
		{
			this.database = database;
			// As Global.Application_Start does: the product's configuration (the web address the saved incident's links are built from).
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
		}

		[Fact]
		public void An_incident_routed_to_another_rep_reads_back_with_that_assignee()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int other = Convert.ToInt32(this.database.Scalar("INSERT INTO REPS (FNAME, LNAME, LOGIN, IS_AVAILABLE, PENDING_DELETION) VALUES (N'Other', @p0, @p0, 1, 0); SELECT SCOPE_IDENTITY()", tag));
			int id = Convert.ToInt32(this.database.Scalar("INSERT INTO INCIDENTS (ID_ASSIGNEE, ID_STATUS, PRIORITY, NUMBER, DT_CREATED, GUID) VALUES (@p0, 1, 0, @p1, GETDATE(), NEWID()); SELECT SCOPE_IDENTITY()", this.database.AdministratorId, "R" + tag));

			Incident incident = IncidentService.Get(id, new IncidentLoadSpan(true));
			incident.Assignee = new SupportRepresentative(other);
			incident.ModifiedDate = DateTime.Now;
			incident.ModifiedBy = new SupportRepresentative(this.database.AdministratorId);
			IncidentService.Save(incident);

			IncidentLoadSpan span = new IncidentLoadSpan(false);
			span.Assignee.Load = true;
			Assert.Equal(other, IncidentService.Get(id, span).Assignee.Identifier);
			// The first route keeps the assignee it was routed from and the one it was routed to.
			Assert.Equal(2, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM INC_LOAD_BAL_ROUTE_HISTORY WHERE ID_INCIDENT = @p0", id)));
		}
	}
}
