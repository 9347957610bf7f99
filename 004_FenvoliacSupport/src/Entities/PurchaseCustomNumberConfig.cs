/*
 * Wraps the generated purchase custom number configuration entity and reports whether its load
 * span has changes, for ICustomNumberConfig. Two read-only checks are offered: one over the whole
 * load span and one over the SequenceEnd member alone. This lets a caller tell a changed sequence
 * end apart from other changes.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseCustomNumberConfig : Fenvolia.cSupport.Entities.Generated.PurchaseCustomNumberConfigBase, ICustomNumberConfig
    {
        #region Methods

        #region Constructors

        public PurchaseCustomNumberConfig()
            : base()
        {
        }

        public PurchaseCustomNumberConfig(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseCustomNumberConfigLoadSpan(false))
        {
        }

        public PurchaseCustomNumberConfig(Int32 identifier, LoadSpans.PurchaseCustomNumberConfigLoadSpan purchaseCustomNumberConfigLoadSpan)
            : base(identifier, purchaseCustomNumberConfigLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion // implements Generated.PurchaseCustomNumberConfigBase

        #region Properties

        public bool IsLoadSpanDirty
        {
            get
            {
                return this.LoadSpan.IsDirty;
            }
        }

        public bool IsSeqEndLoadSpanDirty
        {
            get
            {
                // Only the Dirty state gives true; any other state of SequenceEnd gives false,
                // whatever the state of the other members.
                return this.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty;
            }
        }

        #endregion // Implements ICustomNumberConfig
    }
}
