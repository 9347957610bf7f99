/*
 * Concrete approval-history entity, used as the cast target when the base getters call
 * PurchaseApprovalHistoryService.Fill; its constructors default to identifier 0 and a null span.
 */
using System.CodeDom;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities
{
    public partial class PurchaseApprovalHistory : PurchaseApprovalHistoryBase
    {

        #region Constructors

        public PurchaseApprovalHistory() : this(0)
        {
        }

        public PurchaseApprovalHistory(int identifier) : this(identifier, null)
        {
        }

        public PurchaseApprovalHistory(int identifier, PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryLoadSpan) : base(identifier, purchaseApprovalHistoryLoadSpan)
        {
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Adds nothing to the inherited property validation.
        /// </summary>
        override protected void ValidateProperties()
        {
            base.ValidateProperties();
        }

        #endregion
    }
}
