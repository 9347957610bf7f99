/*
 * Abstract field-only base for a vendor product: an identifier, a decimal price starting at zero,
 * and the product.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class VendorProductBase
	{
		public int Identifier;

		public decimal Price = (decimal) 0.0;

		public Product Product;
	}
}
