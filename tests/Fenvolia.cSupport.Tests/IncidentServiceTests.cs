using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The incident service's parts that the incident page calls while it loads.
	/// </summary>
	public class IncidentServiceTests
	{
		[Fact]
		public void A_new_incident_has_no_stored_time_worked_to_reread()
		{
			// The incident page refreshes its history, and with it the total time worked, before the
			// incident is first saved; nothing is read from a database.
			Incident incident = new Incident();

			IncidentService.UpdateTotalTimeWorked(incident);

			Assert.Equal(0, incident.TotalTimeWorked);
		}
	}
}
