/*
 * Wraps the generated purchase template attachment entity, adding pass-through constructors and a
 * read-only override. The identifier-only constructor supplies a load span created with false.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseTemplateAttachment : Fenvolia.cSupport.Entities.Generated.PurchaseTemplateAttachmentBase
    {
		#region Methods

        #region Constructors

        public PurchaseTemplateAttachment()
            : base()
        {
        }

        public PurchaseTemplateAttachment(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseTemplateAttachmentLoadSpan(false))
        {
        }

        public PurchaseTemplateAttachment(Int32 identifier, LoadSpans.PurchaseTemplateAttachmentLoadSpan purchaseTemplateAttachmentLoadSpan)
            : base(identifier, purchaseTemplateAttachmentLoadSpan)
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
