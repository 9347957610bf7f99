/*
 * Wraps the generated purchase work history entity and marks it as a history container. Its only
 * added member is HistoryType, fixed at 2. The identifier constructor supplies a new load span
 * created with false.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseWorkHistory : Fenvolia.cSupport.Entities.Generated.PurchaseWorkHistoryBase, IHistoryContainer
    {
        #region Methods

        #region Constructors

        public PurchaseWorkHistory()
            : base()
        {
        }

        public PurchaseWorkHistory(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseWorkHistoryLoadSpan(false))
        {
        }

        public PurchaseWorkHistory(Int32 identifier, LoadSpans.PurchaseWorkHistoryLoadSpan purchaseWorkHistoryLoadSpan)
            : base(identifier, purchaseWorkHistoryLoadSpan)
        {
        }

        #endregion

        #endregion

        #region Properties

        public int HistoryType
        {
            get
            {
                // This constant is distinct from the audit 1, customer work 4, approval 16 and
                // correspondence 32 of the other purchase history classes.
                return 2;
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
