/*
 * Abstract field-only base for a purchase line: ordered and received integer quantities, an
 * asset-on-receipt flag, a decimal rate starting at zero, comments, delivery and expected dates,
 * and its purchase and vendor product.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class PurchaseProductBase
	{
		public int Identifier;

		public int Quantity;

		public int QuantityReceived;

		public bool CreateAssetRecordUponReceipt;

		public decimal Rate = (decimal) 0.0;

		public string Comments;

		public DateTime DeliveryDate = DateTime.MinValue;

		public DateTime ExpectedDate = DateTime.MinValue;

		public Purchase Purchase;

		public VendorProduct VendorProduct;
	}
}
