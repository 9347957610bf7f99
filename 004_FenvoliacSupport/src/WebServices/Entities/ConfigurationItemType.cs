/*
 * Converts a core configuration-item type into its web-service form by copying only the identifier
 * and name.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// ConfigurationItemType structure
	/// </summary>
	public class ConfigurationItemType : ConfigurationItemTypeBase
	{
		public static explicit operator ConfigurationItemType(GE.ConfigurationItemType configurationItemTypeEntity)
		{
			return new ConfigurationItemType
			{
				Identifier = configurationItemTypeEntity.Identifier,
				Name = configurationItemTypeEntity.Name
			};
		}
	}
}
