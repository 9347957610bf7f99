/*
 * Wraps the generated purchase correspondence history entity, marks it as a history container and
 * adds an explicit conversion from the web service form. The conversion builds the entity through
 * the identifier constructor, whose load span is created with false, then copies only CreatedDate
 * and Entry. HistoryType is fixed at 32, and TimeWorked reads 0 no matter what is assigned.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseCorrespondenceHistory : Fenvolia.cSupport.Entities.Generated.PurchaseCorrespondenceHistoryBase, IHistoryContainer
    {
        #region Methods

        #region Constructors

        public PurchaseCorrespondenceHistory()
            : base()
        {
        }

        public PurchaseCorrespondenceHistory(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseCorrespondenceHistoryLoadSpan(false))
        {
        }

        public PurchaseCorrespondenceHistory(Int32 identifier, LoadSpans.PurchaseCorrespondenceHistoryLoadSpan purchaseCorrespondenceHistoryLoadSpan)
            : base(identifier, purchaseCorrespondenceHistoryLoadSpan)
        {
        }

        #endregion

        #endregion

        #region Properties

        public int HistoryType
        {
            get
            {
                // This constant is distinct from the other purchase history classes: audit 1, work
                // 2, customer work 4 and approval 16.
                return 32;
            }

        }

        public int TimeWorked
        {
            get
            {
                return 0;
            }
            // The setter keeps nothing, so TimeWorked stays 0 after any assignment.
            set
            {
                // ignored
            }

        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseCorrespondenceHistory(Fenvolia.cSupport.WebServices.Entities.PurchaseCorrespondenceHistory webServicePurchaseCorrespondenceHistory)
        {
            // Only the identifier is used at construction; no object members of the web service
            // entity are carried over.
            PurchaseCorrespondenceHistory coreEntity = new PurchaseCorrespondenceHistory(webServicePurchaseCorrespondenceHistory.Identifier);

            // Scalar Member
            coreEntity.CreatedDate = webServicePurchaseCorrespondenceHistory.CreatedDate;
            coreEntity.Entry = webServicePurchaseCorrespondenceHistory.Entry;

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
