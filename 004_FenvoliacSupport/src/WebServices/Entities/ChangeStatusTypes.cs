using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ChangeStatusTypes; ChangeStatus casts through int, so the bits follow the entity's constants.
	/// </summary>
	[Flags]
	public enum ChangeStatusTypes
	{
		None = 0,
		Open = 1,
		Closed = 2,
		Suspended = 4,
		Scheduled = 8
	}
}
