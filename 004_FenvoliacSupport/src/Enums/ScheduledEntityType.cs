namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// The work items that SchedulingService creates from schedules, processes and closes.
	/// </summary>
	public enum ScheduledEntityType
	{
		Incident = 0,
		ChangeRequest = 1,

		/// <summary>The name the agents page uses for Incident.</summary>
		Ticket = Incident,
		/// <summary>The name the agents page uses for ChangeRequest.</summary>
		Change = ChangeRequest
	}
}
