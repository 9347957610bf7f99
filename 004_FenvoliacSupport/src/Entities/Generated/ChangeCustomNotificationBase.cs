using System;
using System.Data.Common;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Provides the generated template for managing ChangeCustomNotification business components.
    /// </summary>
    public abstract class ChangeCustomNotificationBase : EntityBase
    {
        /// <summary>
        /// A flag indicating if the notification will include the change attachments
        /// or not.
        /// </summary>
        protected bool includeAttachments = false;

        /// <summary>
        /// Per-field load and edit state for this notification, plus per-field load requests.
        /// Replaced only through SetLoadSpan.
        /// </summary>
        private ChangeCustomNotificationLoadSpan loadSpan;

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotificationBase class.
        /// </summary>
        public ChangeCustomNotificationBase()
            : this(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotificationBase class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCustomNotificationBase(int identifier)
            : this(identifier, null)
        {
        }

        /// <summary>
        /// The text to use as the notification subject
        /// </summary>
        protected string subject = String.Empty;

        /// <summary>
        /// The formatted notification message to be sent
        /// </summary>
        protected string message = String.Empty;

        /// <summary>
        /// The unique identifier associated with the notification (not stored in
        /// the DB)
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;

        /// <summary>
        /// The notification event
        /// </summary>
        protected ChangeNotificationEvent notificationEvent = ChangeNotificationEvent.None;

        /// <summary>
        /// The notification recipients
        /// </summary>
        protected IncidentNotificationRecipient recipients = IncidentNotificationRecipient.None;

        /// <summary>
        /// The delivery priority
        /// </summary>
        protected EmailPriority deliveryPriority = EmailPriority.Normal;
        
        /// <summary>
        /// Instantiates a new instance of the ChangeCustomNotificationBase class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCustomNotificationLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCustomNotificationBase(int identifier, ChangeCustomNotificationLoadSpan changeCustomNotificationLoadSpan)
            : base(identifier)
        {
            // A null argument gets a fresh default span. Otherwise a new span is built from the
            // one passed, so later changes to the caller's object are not assumed to be seen here.
            if (changeCustomNotificationLoadSpan == null)
            {
                this.loadSpan = new ChangeCustomNotificationLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ChangeCustomNotificationLoadSpan(changeCustomNotificationLoadSpan);
            }
        }

        /// <summary>
        /// Gets the LoadSpan for this object which describes what has been loaded
        /// and what hasn't.
        /// </summary>
        public ChangeCustomNotificationLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ChangeCustomNotificationLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// The text to use as the notification subject
        /// </summary>
        public virtual string Subject
        {
            get
            {
                // Fill is called only for a stored notification, outside a load, while this field
                // is NotLoaded. New notifications return the defaults declared above.
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Subject.State == LoadSpanState.NotLoaded)
                {
                    // Load is set before Fill so the fill covers this field. LogLazyLoad records
                    // only fields that were not requested ahead of time.
                    if (this.LoadSpan.Subject.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Subject.Load = true;
                    }
                    // This cast throws if the runtime type is not ChangeCustomNotification or a
                    // subclass of it.
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return subject;
            }
            set
            {
                // Editability is checked before anything else, so a read-only notification throws
                // without changing state.
                VerifyIsEditable();
                // Null becomes empty and surrounding whitespace is removed before the comparison.
                string currValue = null == value ? String.Empty : value.Trim();
                // While loading, the field is marked Loaded so stored values are not edits.
                // Otherwise it becomes Dirty when never loaded or when the trimmed value differs.
                // A loaded subject "Hi" set to "Hi " stays Loaded.
                if (IsLoading == true)
                {
                    this.LoadSpan.Subject.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Subject.State == LoadSpanState.NotLoaded
                    || this.subject != currValue)
                {
                    this.LoadSpan.Subject.SetState(LoadSpanState.Dirty);
                }
                this.subject = currValue;
            }
        }

        /// <summary>
        /// The formatted notification message to be sent
        /// </summary>
        public virtual string Message
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Message.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.Message.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Message.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return message;
            }
            set
            {
                VerifyIsEditable();
                // Trimming also removes trailing line breaks from the formatted message, and a
                // null message is stored as empty.
                string currValue = null == value ? String.Empty : value.Trim();
                if (IsLoading == true)
                {
                    this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Message.State == LoadSpanState.NotLoaded
                    || this.message != currValue)
                {
                    this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
                }
                this.message = currValue;
            }
        }

        /// <summary>
        /// A flag indicating if the notification will include the change attachments
        /// or not.
        /// </summary>
        public virtual bool IncludeAttachments
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.IncludeAttachments.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.IncludeAttachments.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return includeAttachments;
            }
            set
            {
                VerifyIsEditable();
                // Booleans follow the same Loaded/Dirty rule. Setting false on an unloaded field
                // still marks it Dirty.
                bool currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded
                    || this.includeAttachments != currValue)
                {
                    this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
                }
                this.includeAttachments = currValue;
            }
        }

        /// <summary>
        /// The unique identifier associated with the notification (not stored in
        /// the DB)
        /// </summary>
        public virtual System.Guid Guid
        {
            get
            {
                // The getter still calls Fill while Guid is NotLoaded on a stored notification;
                // assigning it first avoids that fill.
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Guid.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.Guid.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Guid.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return guid;
            }
            set
            {
                VerifyIsEditable();
                System.Guid currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Guid.State == LoadSpanState.NotLoaded
                    || this.guid != currValue)
                {
                    this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }
                this.guid = currValue;
            }
        }

        /// <summary>
        /// The notification event
        /// </summary>
        public virtual ChangeNotificationEvent NotificationEvent
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.NotificationEvent.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.NotificationEvent.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return notificationEvent;
            }
            set
            {
                VerifyIsEditable();
                // Any value of the enum's underlying type is accepted, including ones with no
                // named member. Change detection compares underlying values.
                ChangeNotificationEvent currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded
                    || this.notificationEvent != currValue)
                {
                    this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
                }
                this.notificationEvent = currValue;
            }
        }

        /// <summary>
        /// The notification recipients
        /// </summary>
        public virtual IncidentNotificationRecipient Recipients
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.Recipients.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Recipients.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return recipients;
            }
            set
            {
                VerifyIsEditable();
                // Any combination or raw value is stored unchecked; only inequality with the
                // current value matters for Dirty.
                IncidentNotificationRecipient currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded
                    || this.recipients != currValue)
                {
                    this.LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
                }
                this.recipients = currValue;
            }
        }

        /// <summary>
        /// The delivery priority
        /// </summary>
        public virtual EmailPriority DeliveryPriority
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.DeliveryPriority.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.DeliveryPriority.Load = true;
                    }
                    ChangeCustomNotificationService.Fill((Fenvolia.cSupport.Entities.ChangeCustomNotification) this);
                }
                return deliveryPriority;
            }
            set
            {
                VerifyIsEditable();
                // This defaults to Normal for a new notification. Assigning Normal to a
                // never-loaded field still marks it Dirty.
                EmailPriority currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded
                    || this.deliveryPriority != currValue)
                {
                    this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
                }
                this.deliveryPriority = currValue;
            }
        }

        /// <summary>
        /// Sets the load span of the object
        /// </summary>
        /// <param name="loadSpan">The load span</param>
        internal void SetLoadSpan(ChangeCustomNotificationLoadSpan loadSpan)
        {
            // The instance is kept as given and may be shared with the caller. Null throws so a
            // span is always present.
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// There are no child entities to cascade to, so only the base state changes.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
    }
}
