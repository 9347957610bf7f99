/*
 * Wraps the generated purchase custom notification attachment entity, adding only constructors
 * that pass through to the base and a read-only override. The identifier-only constructor supplies
 * a new load span created with false; the other lets the caller choose the span.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseCustomNotificationAttachment : Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationAttachmentBase
    {
        #region Methods

        #region Constructors

        public PurchaseCustomNotificationAttachment()
            : base()
        {
        }

        public PurchaseCustomNotificationAttachment(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan(false))
        {
        }

        public PurchaseCustomNotificationAttachment(Int32 identifier, LoadSpans.PurchaseCustomNotificationAttachmentLoadSpan purchaseCustomNotificationAttachmentLoadSpan)
            : base(identifier, purchaseCustomNotificationAttachmentLoadSpan)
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
