using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.HeadlineAudience; Headline converts through the entity's int value.
	/// </summary>
	public enum HeadlineAudience
	{
		Null = -1,
		SupportRepresentatives = 0,
		Customers = 1,
		Everyone = 2
	}
}
