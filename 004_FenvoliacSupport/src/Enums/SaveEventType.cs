namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// Why ChangeService.Save is writing a change: a user's save, the scheduler creating or
	/// closing it, or a conversion from another work item. The save decides from it which
	/// notifications and audit entries to raise.
	/// </summary>
	public enum SaveEventType
	{
		SaveNonScheduled = 0,
		SaveScheduled = 1,
		SaveClosedBySchedule = 2,
		SaveConverted = 3
	}
}
