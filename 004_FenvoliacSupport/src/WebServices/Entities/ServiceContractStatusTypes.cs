using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ServiceContractStatusTypes; ServiceContractStatus casts through int, so the bits follow the entity's constants.
	/// </summary>
	[Flags]
	public enum ServiceContractStatusTypes
	{
		None = 0,
		Active = 1,
		Inactive = 2,
		Suspended = 4,
		Expired = 8
	}
}
