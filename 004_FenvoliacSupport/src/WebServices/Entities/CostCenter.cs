/*
 * Converts a core cost center into its web-service form, copying the identifier, name and
 * custom-field collection identifier.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// CostCenter structure
	/// </summary>
	public class CostCenter : CostCenterBase
	{
		public static explicit operator CostCenter(GE.CostCenter costCenterEntity)
		{
			// Simple Properties
			return new CostCenter
			{
				Identifier = costCenterEntity.Identifier,
				Name = costCenterEntity.Name,
				CustomFieldCollectionIdentifier = costCenterEntity.CustomFieldCollectionIdentifier,
			};
		}
	}
}
