namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// How ChangeCollectionService.GetScheduledChanges compares the implementation date with the
	/// dates given. Contains is used when a field and text are searched instead of dates; any
	/// value other than Before or Between (with an end date) compares with &gt;.
	/// </summary>
	public enum ScheduledChangeCondition
	{
		Contains = 0,
		Before = 1,
		After = 2,
		Between = 3
	}
}
