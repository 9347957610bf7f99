using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.IncidentStatusTypes; IncidentStatus casts numerically, so the bits follow the entity's constants.
	/// </summary>
	[Flags]
	public enum IncidentStatusTypes
	{
		None = 0,
		Open = 1,
		Closed = 2,
		Suspended = 4,
		Reopened = 8,
		Scheduled = 16
	}
}
