/*
 * Wraps the generated purchase workflow group entity with pass-through constructors and a
 * read-only override. The identifier-only constructor supplies a load span created with false.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseWorkflowGroup : Fenvolia.cSupport.Entities.Generated.PurchaseWorkflowGroupBase
    {
        #region Methods

        #region Constructors

        public PurchaseWorkflowGroup()
            : base()
        {
        }

        public PurchaseWorkflowGroup(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseWorkflowGroupLoadSpan(false))
        {
        }

        public PurchaseWorkflowGroup(Int32 identifier, LoadSpans.PurchaseWorkflowGroupLoadSpan purchaseWorkflowGroupLoadSpan)
            : base(identifier, purchaseWorkflowGroupLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Delegates to the base with no extra handling.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion
    }
}
