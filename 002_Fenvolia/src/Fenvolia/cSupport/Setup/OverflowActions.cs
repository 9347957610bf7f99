namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// What an event log does when full. The values are those stored as the log's Retention
	/// sign: -1 never overwrite, 0 overwrite as needed, positive overwrite older entries.
	/// </summary>
	public enum OverflowActions
	{
		DoNotOverwrite = -1,
		OverwriteAsNeeded = 0,
		OverwriteOlder = 1
	}
}
