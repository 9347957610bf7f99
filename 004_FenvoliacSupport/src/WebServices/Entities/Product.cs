/*
 * Converts a data-layer product into its web-service form. The name and both flags are copied
 * directly. The asset type goes through its own cast only when its load span state is not
 * NotLoaded and the entity is not new; otherwise it is left unset.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class Product : ProductBase
	{
		#region Constructors (1) 

		public Product()
		{
		}

		#endregion Constructors 

		#region Operators (1) 

		public static explicit operator Product(
			Fenvolia.cSupport.Entities.Product productEntity)
		{
			Product retobj = new Product();
			
			#region Simple Types

			retobj.Identifier = productEntity.Identifier;
			retobj.Name = productEntity.Name;
			retobj.AvailableToEUD = productEntity.AvailableToEUD;
			retobj.AllowPartialQuantities = productEntity.AllowPartialQuantities;

			#endregion
			
			#region Complex Types

			if (productEntity.LoadSpan.AssetType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!productEntity.AssetType.IsNew)
			{				
				retobj.AssetType = (AssetType)productEntity.AssetType;
			}

			#endregion

			return retobj;
		}
		#endregion 
	}
}
