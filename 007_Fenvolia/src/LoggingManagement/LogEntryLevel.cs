using System;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// The severity of a published log entry.
	/// </summary>
	public enum LogEntryLevel
	{
		Error,
		Warning,
		Informational,
		Debug
	}
}
