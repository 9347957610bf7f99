/*
 * Concrete entity for a file attached to an alert custom notification. Its file fields and their
 * lazy loading come from AlertCustomNotificationAttachmentBase, and this class only supplies the
 * constructors.
 */
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
    public class AlertCustomNotificationAttachment : AlertCustomNotificationAttachmentBase
    {
        #region Constructors

        public AlertCustomNotificationAttachment()
            : base(0)
        { }

        /// <summary>
        /// Starts from a fresh load span built with false. The other overload lets the caller
        /// supply its own span.
        /// </summary>
        public AlertCustomNotificationAttachment(int identifier)
            : base(identifier, new LoadSpans.AlertCustomNotificationAttachmentLoadSpan(false)) { }

        public AlertCustomNotificationAttachment(int identifier, LoadSpans.AlertCustomNotificationAttachmentLoadSpan alertCustomNotificationAttachmentLoadSpan)
            : base(identifier, alertCustomNotificationAttachmentLoadSpan) { }
        #endregion


        #region Methods

        #region Public Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion
    }
}
