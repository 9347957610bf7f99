/*
 * Copies a core customer work-history entry's identifier, creation date and text into the
 * web-service form.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// CustomerWorkHistory structure
	/// </summary>
	public class CustomerWorkHistory : CustomerWorkHistoryBase
	{
		public static explicit operator CustomerWorkHistory(GE.CustomerWorkHistory customerWorkHistoryEntity)
		{
			// Only these three fields are carried over into the web-service object.
			return new CustomerWorkHistory
			{
				Identifier = customerWorkHistoryEntity.Identifier,
				CreatedDate = customerWorkHistoryEntity.CreatedDate,
				Entry = customerWorkHistoryEntity.Entry
			};
		}
	}
}
