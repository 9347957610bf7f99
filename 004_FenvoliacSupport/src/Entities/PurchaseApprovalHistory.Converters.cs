/*
 * Wraps the generated purchase approval history entity and adds two explicit conversions into it:
 * one from the web service form and one from the Api form. Both build a new entity from the
 * incoming identifier, then copy CreatedDate and Entry. The Api path also rebuilds Owner as a
 * reference that holds only the owner's identifier. As a history container, the entity reports a
 * fixed history type and a time worked that always reads zero.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseApprovalHistory : Fenvolia.cSupport.Entities.Generated.PurchaseApprovalHistoryBase, IHistoryContainer
    {
        #region Methods

        #region Constructors

        public PurchaseApprovalHistory()
            : base()
        {
        }

        public PurchaseApprovalHistory(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseApprovalHistoryLoadSpan(false))
        {
        }

        public PurchaseApprovalHistory(Int32 identifier, LoadSpans.PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryLoadSpan)
            : base(identifier, purchaseApprovalHistoryLoadSpan)
        {
        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseApprovalHistory(Fenvolia.cSupport.WebServices.Entities.PurchaseApprovalHistory webServicePurchaseApprovalHistory)
        {
            // The identifier constructor supplies a load span created with false; every other
            // value is assigned afterwards through the property setters.
            PurchaseApprovalHistory coreEntity = new PurchaseApprovalHistory(webServicePurchaseApprovalHistory.Identifier);

            // Scalar Member
            coreEntity.CreatedDate = webServicePurchaseApprovalHistory.CreatedDate;
            coreEntity.Entry = webServicePurchaseApprovalHistory.Entry;

            return coreEntity;
        }

        #endregion

        
        #region Api Converter

        public static explicit operator PurchaseApprovalHistory(Fenvolia.cSupport.Api.Entities.PurchaseApprovalHistory apiPurchaseApprovalHistory)
        {
            PurchaseApprovalHistory coreEntity = new PurchaseApprovalHistory(apiPurchaseApprovalHistory.Identifier);
            
		    // Scalar Member
            coreEntity.CreatedDate = apiPurchaseApprovalHistory.CreatedDate;
            coreEntity.Entry = apiPurchaseApprovalHistory.Entry;
		    
            // Object Member - modified for references only
            if(apiPurchaseApprovalHistory.Owner != null && apiPurchaseApprovalHistory.Owner.Identifier > 0)
            {
                // Reached only for a non-null owner with a positive identifier. The reference is
                // built from that identifier alone, and none of the Api owner's other fields are
                // copied.
                coreEntity.Owner = new SupportRepresentative(apiPurchaseApprovalHistory.Owner.Identifier);
            }
            else
            {
                // A null owner, or an identifier of zero or below such as 0, leaves Owner null
                // instead of keeping any previous value.
                coreEntity.Owner = null;
            }
		
            return coreEntity;
        }

        #endregion

        #endregion

        #region Properties

        public int HistoryType
        {
            get 
            {
                // This constant is distinct from the values of the other purchase history classes:
                // audit 1, work 2, customer work 4 and correspondence 32.
                return 16;
            }

        }

        public int TimeWorked
        {
            get
            {
                return 0;
            }
            // Writes are discarded, so reading TimeWorked after setting it still gives 0.
            set
            {
                // ignored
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
