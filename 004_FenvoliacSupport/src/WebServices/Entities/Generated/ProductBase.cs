/*
 * Abstract field-only base for a product: an identifier, a name, an AvailableToEUD flag, a
 * partial-quantities flag and its asset type.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ProductBase
	{
		public int Identifier;

		public string Name;

		public bool AvailableToEUD;

		public bool AllowPartialQuantities;

		public AssetType AssetType;
	}
}
