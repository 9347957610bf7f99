using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.IncidentPriority. The conversions cast through int, so the numbers follow the entity's constants.
	/// </summary>
	public enum IncidentPriority
	{
		Null = -1,
		Low = 0,
		Medium = 1,
		High = 2,
		Emergency = 3
	}
}
