namespace Fenvolia.Exceptions
{
	/// <summary>
	/// How serious a published exception is. ExceptionManager logs High as an error, Medium as a
	/// warning and Low as information, so the logging level configured decides which are kept.
	/// </summary>
	public enum ExceptionPriority
	{
		High,
		Medium,
		Low
	}
}
