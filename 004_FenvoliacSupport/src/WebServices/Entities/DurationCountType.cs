using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.DurationCountType; ServiceContract casts through int, so the bits follow the entity's constants.
	/// </summary>
	[Flags]
	public enum DurationCountType
	{
		None = 0,
		Hours = 1,
		Incidents = 2,
		Changes = 4
	}
}
