/*
 * Adds a derived amount and quantity text to the generated template product entity, treating
 * Quantity as a count of sixtieths of a unit.
 */
namespace Fenvolia.cSupport.Entities
{
    public class TemplateProduct : Fenvolia.cSupport.Entities.Generated.TemplateProductBase
    {
        #region Constructors

        public TemplateProduct()
            : base(0)
        {
        }

        public TemplateProduct(int identifier)
            : base(identifier, new LoadSpans.TemplateProductLoadSpan(false))
        {
        }

        public TemplateProduct(int identifier, LoadSpans.TemplateProductLoadSpan templateProductLoadSpan)
            : base(identifier, templateProductLoadSpan)
        {
        }

        #endregion

        #region Properties
        public decimal Amount
        {
            // Dividing as decimals keeps the fraction: Rate 10 and Quantity 90 give 10 × 1.5 = 15.
            get { return this.Rate * ((decimal)this.Quantity / (decimal)60); }
        }

        /// <summary>
        /// Determines if the product allows partial quanitities and then formats the number accordingly
        /// </summary>
        public string QuantityConverted
        {
            get
            {
                // Quantity 100 shows as 1.67 when the product allows partial quantities and as 2
                // otherwise. The check reads through VendorProduct.Product, so both must be set.
                if (this.VendorProduct.Product.AllowPartialQuantities)
                    return string.Format("{0:0.00}", (this.Quantity / 60.0));
                else
                    return string.Format("{0:0}", (this.Quantity / 60.0));
            }
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
