using System;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The stages an install has completed, one bit each, so that a failed install rolls back
	/// exactly what it did.
	/// </summary>
	[Flags]
	public enum RollbackStages
	{
		None = 0,
		Databases = 0x0001,
		RepClient = 0x0002,
		MobileRepClient = 0x0004,
		UserClient = 0x0008,
		SurveyClient = 0x0010,
		ApplicationPool = 0x0020,
		MicsFiles = 0x0040,
		cSupportAgents = 0x0080,
		SqlReporting = 0x0100,
		AddRemoveProgramLink = 0x0200
	}
}
