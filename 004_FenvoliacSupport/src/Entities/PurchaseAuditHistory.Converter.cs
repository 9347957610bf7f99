/*
 * Wraps the generated purchase audit history entity, marks it as a history container and adds an
 * explicit conversion from the web service form. The conversion builds the entity from the
 * identifier with a load span created with false, and copies only CreatedDate and Entry.
 * HistoryType is fixed at 1, and TimeWorked always reads 0 with writes discarded.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseAuditHistory : Fenvolia.cSupport.Entities.Generated.PurchaseAuditHistoryBase, IHistoryContainer
    {
        #region Methods

        #region Constructors

        public PurchaseAuditHistory()
            : base()
        {
        }

        public PurchaseAuditHistory(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseAuditHistoryLoadSpan(false))
        {
        }

        public PurchaseAuditHistory(Int32 identifier, LoadSpans.PurchaseAuditHistoryLoadSpan purchaseAuditHistoryLoadSpan)
            : base(identifier, purchaseAuditHistoryLoadSpan)
        {
        }

        #endregion

        #endregion

        #region Properties

        public int HistoryType
        {
            get
            {
                // This constant is distinct from the other purchase history classes: work 2,
                // customer work 4, approval 16 and correspondence 32.
                return 1;
            }

        }

        public int TimeWorked
        {
            get
            {
                return 0;
            }
            // The setter keeps nothing, so any time assigned to an audit entry is lost and later
            // reads give 0.
            set
            {
                // ignored
            }

        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseAuditHistory(Fenvolia.cSupport.WebServices.Entities.PurchaseAuditHistory webServicePurchaseAuditHistory)
        {
            PurchaseAuditHistory coreEntity = new PurchaseAuditHistory(webServicePurchaseAuditHistory.Identifier);

            // Scalar Member
            coreEntity.CreatedDate = webServicePurchaseAuditHistory.CreatedDate;
            coreEntity.Entry = webServicePurchaseAuditHistory.Entry;

            return coreEntity;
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
