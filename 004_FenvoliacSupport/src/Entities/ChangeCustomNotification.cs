using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Interfaces;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Custom notification for a change. It exposes its enum fields as numbers and text through
    /// ICustomNotification.
    /// </summary>
    public class ChangeCustomNotification : ChangeCustomNotificationBase, ICustomNotification, IAttachmentContainer
    {
        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotification class.
        /// </summary>
        public ChangeCustomNotification()
            : base(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotification class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCustomNotification(int identifier)
            : base(identifier, new ChangeCustomNotificationLoadSpan(false))
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotification class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCustomNotificationLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCustomNotification(int identifier, ChangeCustomNotificationLoadSpan changeCustomNotificationLoadSpan)
            : base(identifier, changeCustomNotificationLoadSpan)
        {
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #region ICustomNotification Members

        /// <summary>
        /// This widens to long. The setter goes through NotificationEvent, so the editability check
        /// and Dirty tracking apply, and out-of-range numbers are stored without a check.
        /// </summary>
        public long NotificationEventInt
        {
            get
            {
                return (long)this.NotificationEvent;
            }
            set
            {
                this.NotificationEvent = (ChangeNotificationEvent)value;
            }
        }

        /// <summary>
        /// The enum member name; a value with no matching member yields its digits. Reading it can
        /// trigger a lazy fill.
        /// </summary>
        public string NotificationEventString
        {
            get
            {
                return this.NotificationEvent.ToString();
            }
        }

        /// <summary>
        /// Read-only numeric view of Recipients. It reads through the property, so a lazy fill may
        /// run first.
        /// </summary>
        public int RecipientsInt
        {
            get
            {
                return (int)this.Recipients;
            }
        }

        /// <summary>
        /// Numeric view of DeliveryPriority. Like the others, it may trigger a fill on a stored
        /// notification.
        /// </summary>
        public int DeliveryPriorityInt
        {
            get
            {
                return (int)this.DeliveryPriority;
            }
        }

        #endregion
    }
}
