/*
 * Wraps the generated purchase product line and adds two explicit conversions into it, plus
 * computed display properties. From the web service form it copies the scalar fields and rebuilds
 * Purchase and VendorProduct as identifier-based references with chosen load spans. From a
 * TemplateProduct it starts a fresh line and turns day intervals into dates relative to now.
 * Amount and the converted strings divide the stored quantities by 60, and the display strings
 * read through VendorProduct, which must be set.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseProduct : Fenvolia.cSupport.Entities.Generated.PurchaseProductBase
    {
       #region Methods

        #region Constructors

        public PurchaseProduct()
            : base()
        {
        }

        public PurchaseProduct(Int32 identifier)
            : base (identifier, new LoadSpans.PurchaseProductLoadSpan(false))
        {
        }

        public PurchaseProduct(Int32 identifier, LoadSpans.PurchaseProductLoadSpan purchaseProductLoadSpan)
            : base (identifier, purchaseProductLoadSpan)
        {
        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseProduct(Fenvolia.cSupport.WebServices.Entities.PurchaseProduct webServicePurchaseProduct)
        {
            // The identifier is the only value used at construction; the scalar fields below are
            // copied as they come, with no unit conversion.
            PurchaseProduct coreEntity = new PurchaseProduct(webServicePurchaseProduct.Identifier);

            // Scalar Member
            coreEntity.Rate = webServicePurchaseProduct.Rate;
            coreEntity.Quantity = webServicePurchaseProduct.Quantity;
            coreEntity.QuantityReceived = webServicePurchaseProduct.QuantityReceived;
            coreEntity.CreateAssetRecordUponReceipt = webServicePurchaseProduct.CreateAssetRecordUponReceipt;
            coreEntity.DeliveryDate = webServicePurchaseProduct.DeliveryDate;
            coreEntity.ExpectedDate = webServicePurchaseProduct.ExpectedDate;
            coreEntity.Comments = webServicePurchaseProduct.Comments;
    
            // Object Member
            if (webServicePurchaseProduct.Purchase != null && webServicePurchaseProduct.Purchase.Identifier > 0)
            {
                // Purchase is rebuilt from its identifier with a load span created with false, and
                // then only the members listed below are flagged for loading. A null purchase, or
                // one with an identifier of zero or below, leaves Purchase unassigned.
                PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
                purchaseLoadSpan.Number.Load = true;
                purchaseLoadSpan.CreatedDate.Load = true;
                purchaseLoadSpan.ModifiedDate.Load = true;
                purchaseLoadSpan.ClosedDate.Load = true;
                purchaseLoadSpan.ShortDescription.Load = true;
                purchaseLoadSpan.RequestNumber.Load = true;
                purchaseLoadSpan.Comments.Load = true;
                purchaseLoadSpan.Status.Load = true;
                purchaseLoadSpan.CustomerRequestedBy.Load = true;
                purchaseLoadSpan.CustomerRecipient.Load = true;
                purchaseLoadSpan.CustomerBillTo.Load = true;
                purchaseLoadSpan.CostCenter.Load = true;
                purchaseLoadSpan.JobFunction.Load = true;
                purchaseLoadSpan.SourceIncident.Load = true;
                purchaseLoadSpan.SourceProblem.Load = true;
                purchaseLoadSpan.SourceChange.Load = true;
                purchaseLoadSpan.SourceAsset.Load = true;
                purchaseLoadSpan.Attachments.Load = true;
                purchaseLoadSpan.PurchaseProducts.Load = true;
                purchaseLoadSpan.Assets.Load = true;
                coreEntity.Purchase = new Purchase(webServicePurchaseProduct.Purchase.Identifier, purchaseLoadSpan);
            }

            // Object Member
            if (webServicePurchaseProduct.VendorProduct != null && webServicePurchaseProduct.VendorProduct.Identifier > 0)
            {
                // VendorProduct gets a load span created with false and no members flagged, unlike
                // Purchase above.
                VendorProductLoadSpan vendorProductLoadSpan = new VendorProductLoadSpan(false);
                coreEntity.VendorProduct = new VendorProduct(webServicePurchaseProduct.VendorProduct.Identifier, vendorProductLoadSpan);
            }

            return coreEntity;
        }

        #endregion

        #region TemplateProductConverter

        public static explicit operator PurchaseProduct(TemplateProduct templateProduct)
        {
            // The parameterless constructor is used, so no identifier comes from the template
            // product; QuantityReceived and Purchase are not set by this conversion.
            PurchaseProduct coreEntity = new PurchaseProduct();
            
            // Scalar Member
            coreEntity.Rate = templateProduct.Rate;
            coreEntity.Quantity = templateProduct.Quantity;
            coreEntity.CreateAssetRecordUponReceipt = templateProduct.CreateAssetRecordUponReceipt;
            coreEntity.Comments = templateProduct.Comments;
            
            if (templateProduct.DeliveryDateInterval > 0)
            {
                // A positive interval gives a date that many days after the current local time,
                // keeping the time of day. For example, 5 on the first of a month gives the sixth.
                // Zero or a negative interval leaves DeliveryDate unassigned.
                coreEntity.DeliveryDate = DateTime.Now.AddDays(templateProduct.DeliveryDateInterval);
            }

            if (templateProduct.ExpectedDateInterval > 0)
            {
                // Same rule as the delivery date, applied to ExpectedDateInterval.
                coreEntity.ExpectedDate = DateTime.Now.AddDays(templateProduct.ExpectedDateInterval);
            }
            
            // Object Member            
            if (templateProduct.VendorProduct != null && templateProduct.VendorProduct.Identifier > 0)
            {
                VendorProductLoadSpan vendorProductLoadSpan = new VendorProductLoadSpan(false);
                coreEntity.VendorProduct = new VendorProduct(templateProduct.VendorProduct.Identifier, vendorProductLoadSpan);
            }

            return coreEntity;
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// The divisor new decimal(600, 0, 0, false, 1) is 600 at one decimal place, which is 60.0.
        /// Quantity is cast to decimal and divided in decimal arithmetic before multiplying by
        /// Rate, so Rate 48 and Quantity 90 give 48 × 1.5 = 72.
        /// </summary>
        public decimal Amount
        {
            get
            {
                /*** Notes on operator precedence which give rise to the need for the parenthesis below:
                 * Rate is in the weirdo format: $48.00 / Hour
         
                 * Quantity is in minutes (integer number)
         
                 * In order to get the converted value we must multiply: Quantity (divided by 60) times Rate.
                 * This logic is presented explicitly below.
                 * 
                 * ******/
                return this.Rate * ((decimal)this.Quantity / new decimal(600, 0, 0, false, 1));
            }
        }
        
        [Auditable("Quantity", false, false, 4)]
        public string QuantityConverted
        {
            get
            {
                // The quantity is divided by 60.0 as a double. Products that allow partial
                // quantities keep two decimals, and others are rounded to a whole number, so 100
                // gives "1.67" or "2". VendorProduct and its Product must both be present.
                if (this.VendorProduct.Product.AllowPartialQuantities)
                    return String.Format("{0:0.00}", (this.Quantity / 60.0));
                else
                    return String.Format("{0:0}", (this.Quantity / 60.0));
            }
        }

        [Auditable("Quantity Received", false, false, 3)]
        public string QuantityReceivedConverted
        {
            get
            {
                // Same conversion as QuantityConverted, applied to QuantityReceived.
                if (this.VendorProduct.Product.AllowPartialQuantities)
                    return String.Format("{0:0.00}", (this.QuantityReceived / 60.0));
                else
                    return String.Format("{0:0}", (this.QuantityReceived / 60.0));
            
            }
        }

        public string VendorTypeAndIdentifier
        {
            get
            {
                // Passes straight through to VendorProduct, so VendorProduct must be set.
                return this.VendorProduct.VendorTypeAndIdentifier;
            }
        }

        public string ProductNameAndQuantities
        {
            get
            {
                // The received amount comes before the ordered amount. For example,
                // QuantityReceived 60 and Quantity 120 on a whole-number product give "Name (1 /
                // 2)", where the name comes from VendorProduct.
                return string.Format("{0} ({1} / {2})", this.VendorProduct.ProductName, QuantityReceivedConverted, QuantityConverted);
            }

        }

        #endregion
    }
    
}
