/*
 * Wraps the generated purchase custom notification entity and exposes its enumeration-typed
 * members as numbers and as a string for the ICustomNotification and IAttachmentContainer
 * contracts. Each added property is a cast over the underlying enum property, so it holds no state
 * of its own. NotificationEventInt is the only one that can be written.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Interfaces;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseCustomNotification : Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationBase, ICustomNotification, IAttachmentContainer
    {
        #region Methods

        #region Constructors

        public PurchaseCustomNotification()
            : base()
        {
        }

        public PurchaseCustomNotification(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseCustomNotificationLoadSpan(false))
        {
        }

        public PurchaseCustomNotification(Int32 identifier, LoadSpans.PurchaseCustomNotificationLoadSpan purchaseCustomNotificationLoadSpan)
            : base(identifier, purchaseCustomNotificationLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion

        #region Properties

        public long NotificationEventInt
        {
            // convert the notification event enumeration value to an int
            // and set it back
            get
            {
                // The enum is cast to int and then widened to long, so the getter never returns a
                // value outside the Int32 range.
                return (int)this.NotificationEvent;
            }
            set
            {
                // The incoming long is narrowed to int before the enum cast. In an unchecked
                // context only its low 32 bits survive, so 4294967297 becomes 1.
                this.NotificationEvent = (PurchaseNotificationEvent)(int)value;
            }
        }

        public string NotificationEventString
        {
            // convert the notification event enumeration value to a string
            get
            {
                // Enum ToString gives the member name, or the number as text when the value
                // matches no named member.
                return this.NotificationEvent.ToString();
            }
        }

        public int RecipientsInt
        {
            // convert the enumeration value to an int
            get
            {
                return (int)this.Recipients;
            }
        }

        public int DeliveryPriorityInt
        {
            // convert the enumeration value to an int
            get
            {
                return (int)this.DeliveryPriority;
            }
        }

        #endregion // ICustomNotification properties
    }
}
