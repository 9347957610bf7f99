/*
 * Concrete alert custom notification entity. The fields and the lazy-loading logic live in
 * AlertCustomNotificationBase. This class adds the constructors and declares IAttachmentContainer.
 */
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
    public class AlertCustomNotification : AlertCustomNotificationBase, IAttachmentContainer
    {
        #region Constructors

        /// <summary>
        /// Identifier 0 with the base's default span. The base getters treat a new entity as not
        /// loadable.
        /// </summary>
        public AlertCustomNotification()
            : base(0)
        { }

        /// <summary>
        /// Starts from a fresh load span built with false.
        /// </summary>
        public AlertCustomNotification(int identifier)
            : base(identifier, new LoadSpans.AlertCustomNotificationLoadSpan(false)) { }

        public AlertCustomNotification(int identifier, LoadSpans.AlertCustomNotificationLoadSpan alertCustomNotificationLoadSpan)
            : base(identifier, alertCustomNotificationLoadSpan) { }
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
