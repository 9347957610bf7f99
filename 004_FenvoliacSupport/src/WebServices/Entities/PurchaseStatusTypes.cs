using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.PurchaseStatusTypes; PurchaseStatus casts through int.
	/// </summary>
	public enum PurchaseStatusTypes
	{
		None = 0,
		Open = 1,
		Closed = 2
	}
}
