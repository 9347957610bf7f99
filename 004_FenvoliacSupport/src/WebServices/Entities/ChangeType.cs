using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ChangeType; CustomChangeType casts through int, so the bits follow the entity's constants.
	/// </summary>
	[Flags]
	public enum ChangeType
	{
		None = 0,
		Standard = 1,
		Normal = 2,
		Emergency = 4
	}
}
