/*
 * Copies a core correspondence-history entry's identifier, creation date and text into the
 * web-service form.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// ConfigurationItemCorrespondenceHistory structure
	/// </summary>
	public class ConfigurationItemCorrespondenceHistory : ConfigurationItemCorrespondenceHistoryBase
	{
		public static explicit operator ConfigurationItemCorrespondenceHistory(GE.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistoryEntity)
		{
			// Only these three fields are copied. Any further data on the entity is dropped in the
			// web-service object.
			return new ConfigurationItemCorrespondenceHistory
			{
				Identifier = configurationItemCorrespondenceHistoryEntity.Identifier,
				CreatedDate = configurationItemCorrespondenceHistoryEntity.CreatedDate,
				Entry = configurationItemCorrespondenceHistoryEntity.Entry
			};
		}
	}
}
