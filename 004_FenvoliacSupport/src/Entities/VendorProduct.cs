/*
 * Extends the generated vendor product entity, which links a product and a price to a vendor. The
 * vendor may be a customer, a company or a support representative. Every vendor helper checks
 * these three references in the same order (customer, company, then representative) and uses the
 * first one that is not new, so a record with several set reports only the first. Other properties
 * pass product details and the price through as text for display, and a web service conversion
 * builds the entity from a remote object.
 */
using System;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Entities
{
    public class VendorProduct : Fenvolia.cSupport.Entities.Generated.VendorProductBase
    {
        #region Constructors

        public VendorProduct()
            : base(0)
        {
        }

        public VendorProduct(int identifier)
            : base(identifier, new LoadSpans.VendorProductLoadSpan(false))
        {
        }

        public VendorProduct(int identifier, LoadSpans.VendorProductLoadSpan vendorProductLoadSpan)
            : base(identifier, vendorProductLoadSpan)
        {
        }

        #endregion

        #region WebServices

        public static explicit operator VendorProduct(WebServices.Entities.VendorProduct webServiceVendorProduct)
        {
            // Product is set only for a positive identifier, using a load span built with false.
            // Otherwise it keeps whatever the constructor gave it.
            var result = new VendorProduct(webServiceVendorProduct.Identifier);
            result.Price = webServiceVendorProduct.Price;
            if (webServiceVendorProduct.Product != null && webServiceVendorProduct.Product.Identifier > 0)
            {
                var ps = new LoadSpans.ProductLoadSpan(false);
                result.Product = new Product(webServiceVendorProduct.Product.Identifier, ps);
            }
            return result;
        }

        #endregion WebServices

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
        
        #region Properties
        public int ProductIdentifier
        {
            // Reads through Product, so Product must be set.
            get { return this.Product.Identifier; }
        }

        public string VendorName
        {
            get
            {
                if (Customer.IsNew == false)
                {
                    return Customer.DisplayName;
                }
                else if (Company.IsNew == false)
                {
                    return Company.DisplayName;
                }
                else if (SupportRepresentative.IsNew == false)
                {
                    return SupportRepresentative.DisplayName;
                }
                else
                {
                    // Returns "None" when all three references are new.
                    return "None";
                }
            }
        }

        public string VendorTypeString
        {
            get
            {
                if (Customer.IsNew == false)
                {
                    return "Customer";
                }
                else if (Company.IsNew == false)
                {
                    return "Company";
                }
                else if (SupportRepresentative.IsNew == false)
                {
                    return "Support Representative";
                }
                else
                {
                    return "None";
                }
            }
        }

        public string VendorNameAndType
        {
            get
            {
                if (Customer.IsNew == false)
                {
                    return String.Format("{0} ({1})", Customer.DisplayName, "Customer");
                }
                else if (Company.IsNew == false)
                {
                    return String.Format("{0} ({1})", Company.DisplayName, "Company");
                }
                else if (SupportRepresentative.IsNew == false)
                {
                    return String.Format("{0} ({1})", SupportRepresentative.DisplayName, "Support Representative");
                }
                else
                {
                    return "None";
                }
            }
        }

        public string VendorTypeAndIdentifier
        {
            get
            {
                if (Customer.IsNew == false)
                {
                    // The prefix 1, 2 or 8 marks which vendor kind follows, so a company with
                    // identifier 42 gives "2:42". No vendor gives "0:0".
                    return String.Format("{0}:{1}", 1, Customer.Identifier);
                }
                else if (Company.IsNew == false)
                {
                    return String.Format("{0}:{1}", 2, Company.Identifier);
                }
                else if (SupportRepresentative.IsNew == false)
                {
                    return String.Format("{0}:{1}", 8, SupportRepresentative.Identifier);
                }
                else
                {
                    return "0:0";
                }
            }
        }

        public EntityBase VendorEntity
        {
            get
            {
                // Returns null rather than a placeholder when no vendor is set.
                if (Customer.IsNew == false)
                    return Customer;
                else if (Company.IsNew == false)
                    return Company;
                else if (SupportRepresentative.IsNew == false)
                    return SupportRepresentative;
                else
                    return null;
            }
        }

        /// <summary>
        /// ProductName, ProductDescription, AssetTypeName, AvailableToEud and
        /// AllowPartialQuantities all read through Product, and AssetTypeName also reads through
        /// its AssetType.
        /// </summary>
        public string ProductName
        {
            get { return this.Product.Name; }
        }

        public string ProductDescription
        {
            get { return this.Product.Description; }
        }

        public string AssetTypeName
        {
            get { return this.Product.AssetType.Type; }
        }

        public bool AvailableToEud
        {
            get { return this.Product.AvailableToEUD; }
        }

        public bool AllowPartialQuantities
        {
            get { return this.Product.AllowPartialQuantities; }
        }

        public string FormattedRate
        {
            // The {0:C} format uses the current culture's currency, so the symbol and separators
            // depend on where the code runs.
            get { return string.Format("{0:C}", this.Price); }
        }

        public string IdentifierAndPrice
        {
            // The identifier and the raw price are joined by a colon, so 7 and 12.5 give "7:12.5"
            // under a culture that uses a dot as the decimal separator.
            get { return string.Format("{0}:{1}", this.Identifier, this.Price); }
        }

        public string ProductNameAndPrice 
        {
            get { return string.Format("{0} ({1:C})", this.Product.Name, this.Price); }
        }

        public string ProductNameAndPriceForSave
        {
            get
            {
                // Starts as a blank representative, so the comparison below still works if looking
                // up the current one throws.
                SupportRepresentative currentUser = new SupportRepresentative();
                try { currentUser = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier); }
                catch { } // Error, currentUser not filled.
                // The price is appended only when this product's representative equals the current
                // user. The user's own product shows as "Name (price)", and any other shows just
                // the name.
                return string.Format("{0}{1}", this.Product.Name, this.SupportRepresentative == currentUser ? string.Format(" ({0:C})", this.Price) : string.Empty);
            }
        }

        #endregion
    }
}
