/*
 * Concrete audit-history entity whose constructors forward to PurchaseAuditHistoryBase, defaulting
 * to identifier 0 and no span, so the base builds a default one.
 */
using System.CodeDom;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities
{
    public partial class PurchaseAuditHistory : PurchaseAuditHistoryBase
    {

        #region Constructors

        public PurchaseAuditHistory() : this(0)
        {
        }

        public PurchaseAuditHistory(int identifier) : this(identifier, null)
        {
        }

        public PurchaseAuditHistory(int identifier, PurchaseAuditHistoryLoadSpan purchaseAuditHistoryLoadSpan) : base(identifier, purchaseAuditHistoryLoadSpan)
        {
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Defers entirely to the inherited validation.
        /// </summary>
        override protected void ValidateProperties()
        {
            base.ValidateProperties();
        }

        #endregion
    }
}
