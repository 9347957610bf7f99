/*
 * Wraps the generated purchase customer work history entity, marks it as a history container and
 * adds an explicit conversion from the web service form. The conversion builds the entity through
 * the identifier constructor, whose load span is created with false, then copies only CreatedDate
 * and Entry. HistoryType is fixed at 4, and TimeWorked reads 0 regardless of assignments.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseCustomerWorkHistory : Fenvolia.cSupport.Entities.Generated.PurchaseCustomerWorkHistoryBase, IHistoryContainer
    {
        #region Methods

        #region Constructors

        public PurchaseCustomerWorkHistory()
            : base()
        {
        }

        public PurchaseCustomerWorkHistory(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseCustomerWorkHistoryLoadSpan(false))
        {
        }

        public PurchaseCustomerWorkHistory(Int32 identifier, LoadSpans.PurchaseCustomerWorkHistoryLoadSpan purchaseCustomerWorkHistoryLoadSpan)
            : base(identifier, purchaseCustomerWorkHistoryLoadSpan)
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
                // 2, approval 16 and correspondence 32.
                return 4;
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

        public static explicit operator PurchaseCustomerWorkHistory(Fenvolia.cSupport.WebServices.Entities.PurchaseCustomerWorkHistory webServicePurchaseCustomerWorkHistory)
        {
            PurchaseCustomerWorkHistory coreEntity = new PurchaseCustomerWorkHistory(webServicePurchaseCustomerWorkHistory.Identifier);

            // Scalar Member
            coreEntity.CreatedDate = webServicePurchaseCustomerWorkHistory.CreatedDate;
            coreEntity.Entry = webServicePurchaseCustomerWorkHistory.Entry;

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
