/*
 * Converts a data-layer purchase product line into its web-service form and flattens related data
 * into plain properties for display. Rate, quantities, dates, amount and comments are copied
 * directly. Vendor name, product name and asset type are read through the entity's VendorProduct
 * chain into string fields. The full VendorProduct is converted with its own cast only when its
 * load span state is not NotLoaded and it is not new. Purchase's converter applies this cast to
 * every line of a loaded, non-empty PurchaseProducts list.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseProduct : PurchaseProductBase
	{
		#region Fields (7) 

		/// <summary>
		/// Defaults are empty strings and zero, so an instance built without the cast returns these
		/// rather than null.
		/// </summary>
		private string quantityConverted = string.Empty;
		private string vendorName = string.Empty;
		private string productName = string.Empty;
		private string assetType = string.Empty;
		private decimal amount = 0.0M;

		#endregion Fields 

		#region Properties (7) 

		public string QuantityConverted
		{
			get { return quantityConverted; }
			set { quantityConverted = value; }
		}

		public string VendorName
		{
			get { return vendorName; }
			set { vendorName = value; }
		}

		public string ProductName
		{
			get { return productName; }
			set { productName = value; }
		}

		public string AssetType
		{
			get { return assetType; }
			set { assetType = value; }
		}

		public decimal Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		#endregion Properties 

		#region Operators (1) 

		public static explicit operator PurchaseProduct(
			Fenvolia.cSupport.Entities.PurchaseProduct purchaseProductEntity )
		{
			PurchaseProduct retobj = new PurchaseProduct();

			#region Simple Types

			retobj.Identifier = purchaseProductEntity.Identifier;
			retobj.Rate = purchaseProductEntity.Rate;
			retobj.Quantity = purchaseProductEntity.Quantity;
			retobj.QuantityReceived = purchaseProductEntity.QuantityReceived;
			retobj.CreateAssetRecordUponReceipt = purchaseProductEntity.CreateAssetRecordUponReceipt;
			retobj.DeliveryDate = purchaseProductEntity.DeliveryDate;
			retobj.ExpectedDate = purchaseProductEntity.ExpectedDate;
            retobj.Amount = purchaseProductEntity.Amount;
		    retobj.QuantityConverted = purchaseProductEntity.QuantityConverted;
		    retobj.VendorName = purchaseProductEntity.VendorProduct.VendorName;
		    // AssetType here is a string: the Type text of the product's asset type, not an asset
		    // type object.
		    retobj.AssetType = purchaseProductEntity.VendorProduct.Product.AssetType.Type;
            retobj.ProductName = purchaseProductEntity.VendorProduct.Product.Name;
            retobj.Comments = purchaseProductEntity.Comments;
			
			#endregion
			
			#region Complex Types

			if (purchaseProductEntity.LoadSpan.VendorProduct.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!purchaseProductEntity.VendorProduct.IsNew)
			{				
				retobj.VendorProduct = (VendorProduct)purchaseProductEntity.VendorProduct;
			}

			#endregion
			
			return retobj;
		}
		#endregion
	}
}
