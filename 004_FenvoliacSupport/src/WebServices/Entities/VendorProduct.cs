/*
 * Converts a persisted vendor product into its web-service form and adds four display strings not
 * found on the generated base. The operator copies the price and converts the related product only
 * when its load span is set and it is not new. It then copies the description, vendor name and the
 * combined name-and-price and identifier-and-price strings from the entity.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class VendorProduct : Fenvolia.cSupport.WebServices.Entities.Generated.VendorProductBase
	{
	    public static explicit operator VendorProduct(Fenvolia.cSupport.Entities.VendorProduct vendorProductEntity)
		{
			VendorProduct vendorProductBo = new VendorProduct();
			vendorProductBo.Identifier = vendorProductEntity.Identifier;
			
			
			vendorProductBo.Price = vendorProductEntity.Price;

			if((vendorProductEntity.LoadSpan.Product.State != 0) && (!vendorProductEntity.Product.IsNew))
			{
				vendorProductBo.Product = (Product)vendorProductEntity.Product;
			}

			// Read from the entity's Product directly rather than from the converted Product, so
			// it does not depend on the load check above.
			vendorProductBo.ProductDescription = vendorProductEntity.Product.Description;
			vendorProductBo.VendorName = vendorProductEntity.VendorName;
			vendorProductBo.ProductNameAndPrice = vendorProductEntity.ProductNameAndPrice;
			vendorProductBo.IdentifierAndPrice = vendorProductEntity.IdentifierAndPrice;

			return vendorProductBo;
		}      

		private string productDescription = string.Empty;
		public string ProductDescription {
			get { return this.productDescription; }
			set { this.productDescription = value; }
		}

		private string vendorName = string.Empty;
		public string VendorName {
			get { return this.vendorName; }
			set { this.vendorName = value; }
		}

		private string productNameAndPrice = string.Empty;
		public string ProductNameAndPrice {
			get { return this.productNameAndPrice; }
			set { this.productNameAndPrice = value; }
		}

		private string identifierAndPrice = string.Empty;
		public string IdentifierAndPrice {
			get { return this.identifierAndPrice; }
			set { this.identifierAndPrice = value; }
		}
	}
}
