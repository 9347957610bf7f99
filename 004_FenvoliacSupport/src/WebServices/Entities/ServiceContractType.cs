using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ServiceContractType; ServiceContract casts through int.
	/// </summary>
	public enum ServiceContractType
	{
		Null = -1,
		Duration = 0,
		Count = 1,
		Both = 2
	}
}
