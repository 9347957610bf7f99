/*
 * Holds a custom incident notification: subject, message, whether attachments are included, a
 * Guid, the triggering event, the recipients and the delivery priority. Each getter calls
 * IncidentCustomNotificationService.Fill when the entity is persisted, not loading, and that field
 * is still NotLoaded in the IncidentCustomNotificationLoadSpan; the getter then returns the
 * backing field. Each setter first calls VerifyIsEditable, then normalises strings. It records the
 * field as Loaded when assigned during IsLoading, or Dirty when the field was unloaded or its
 * value changed. With no related entities, marking read-only only runs the base behaviour.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    public abstract class IncidentCustomNotificationBase : EntityBase
    {
        /// <summary>
        /// These defaults are what a new notification, or any field not yet filled, reports: empty
        /// text, false, Guid.Empty, the None event, None recipients and EmailPriority.Null.
        /// </summary>
        protected string subject = string.Empty;
        protected string message = string.Empty;
        protected bool includeAttachments = false;
        protected System.Guid guid = System.Guid.Empty;
        protected IncidentNotifcationEvent notificationEvent = IncidentNotifcationEvent.None;
        protected IncidentNotificationRecipient recipients = IncidentNotificationRecipient.None;
        protected EmailPriority deliveryPriority = EmailPriority.Null;
        /// <summary>
        /// This span holds per-field state for this entity only. Getters read it to decide whether
        /// to fill, and setters write Loaded or Dirty into it.
        /// </summary>
        private IncidentCustomNotificationLoadSpan loadSpan;
        #region Constructors
        public IncidentCustomNotificationBase() :
            this(0)
        {
        }
        public IncidentCustomNotificationBase(int identifier) :
            this(identifier, null)
        {
        }
        /// <summary>
        /// Both shorter constructors chain here. A null span is replaced by a fresh span built with
        /// false. Otherwise a new span is built from the argument, so the entity's span is a
        /// separate object from the caller's.
        /// </summary>
        public IncidentCustomNotificationBase(
            int identifier,
            IncidentCustomNotificationLoadSpan incidentCustomNotificationLoadSpan) :
            base(identifier)
        {
            if (incidentCustomNotificationLoadSpan == null)
            {
                loadSpan = new IncidentCustomNotificationLoadSpan(false);
            }
            else
            {
                loadSpan = new IncidentCustomNotificationLoadSpan(incidentCustomNotificationLoadSpan);
            }
        }
        #endregion
        /// <summary>
        /// This stores the given span by reference instead of building a new one, so the caller and
        /// the entity then share it. Null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(IncidentCustomNotificationLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }
        #region Properties
        /// <summary>
        /// The fallback builds a span with false only if the field is null, so the property
        /// accessors can always dereference it.
        /// </summary>
        public IncidentCustomNotificationLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new IncidentCustomNotificationLoadSpan(false);
                }

                return loadSpan;
            }
        }
        public virtual string Subject
        {
            get
            {
                // Worked through, a persisted notification read outside a load with Subject
                // NotLoaded and Load false logs the lazy load, sets Load and calls Fill. If
                // Subject is still NotLoaded afterwards, the next read calls Fill again without
                // logging. A new notification skips this and returns the empty default.
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Subject.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Subject.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return subject;
            }
            set
            {
                VerifyIsEditable();
                // Null is stored as empty and surrounding whitespace is trimmed before comparing,
                // so "  Outage update " becomes "Outage update".
                string newValue = value == null ? string.Empty : value.Trim();

                // Assignments during a load are recorded as Loaded. Outside a load, an unloaded
                // Subject turns Dirty even when the new value matches the default, because what is
                // stored is unknown.
                if (IsLoading)
                {
                    LoadSpan.Subject.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  subject != newValue)
                {
                    LoadSpan.Subject.SetState(LoadSpanState.Dirty);
                }

                subject = newValue;
            }
        }
        public virtual string Message
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Message.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Message.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return message;
            }
            set
            {
                VerifyIsEditable();
                // Trim also strips leading and trailing newlines and tabs, so a message body that
                // begins or ends with blank lines loses them. Inner line breaks are kept.
                string newValue = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Message.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  message != newValue)
                {
                    LoadSpan.Message.SetState(LoadSpanState.Dirty);
                }

                message = newValue;
            }
        }
        public virtual bool IncludeAttachments
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.IncludeAttachments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.IncludeAttachments.Load)
                    {
                        LogLazyLoad();
                        loadSpan.IncludeAttachments.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return includeAttachments;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                // For example, with IncludeAttachments loaded as false, assigning false leaves the
                // state unchanged. With it still NotLoaded, assigning false marks it Dirty.
                if (IsLoading)
                {
                    LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.IncludeAttachments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  includeAttachments != newValue)
                {
                    LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
                }

                includeAttachments = newValue;
            }
        }
        public virtual System.Guid Guid
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Guid.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Guid.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return guid;
            }
            set
            {
                VerifyIsEditable();
                // Guid compares by value, so assigning an equal Guid to a loaded field is not a
                // change.
                System.Guid newValue = value;
                if (IsLoading)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  guid != newValue)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }

                guid = newValue;
            }
        }
        public virtual IncidentNotifcationEvent NotificationEvent
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.NotificationEvent.Load)
                    {
                        LogLazyLoad();
                        loadSpan.NotificationEvent.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return notificationEvent;
            }
            set
            {
                VerifyIsEditable();
                IncidentNotifcationEvent newValue = value;
                // Enum values are compared by their underlying value, so reassigning the current
                // event to a loaded field does not mark it Dirty.
                if (IsLoading)
                {
                    LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  notificationEvent != newValue)
                {
                    LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
                }

                notificationEvent = newValue;
            }
        }
        public virtual IncidentNotificationRecipient Recipients
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Recipients.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Recipients.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return recipients;
            }
            set
            {
                VerifyIsEditable();
                IncidentNotificationRecipient newValue = value;
                // An unloaded Recipients field becomes Dirty on any assignment, even one equal to
                // the None default.
                if (IsLoading)
                {
                    LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  recipients != newValue)
                {
                    LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
                }

                recipients = newValue;
            }
        }
        public virtual EmailPriority DeliveryPriority
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.DeliveryPriority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.DeliveryPriority.Load)
                    {
                        LogLazyLoad();
                        loadSpan.DeliveryPriority.Load = true;
                    }
                    IncidentCustomNotificationService.Fill((IncidentCustomNotification)this);
                }

                return deliveryPriority;
            }
            set
            {
                VerifyIsEditable();
                EmailPriority newValue = value;
                // An unset or unfilled priority is EmailPriority.Null. Assigning it to a loaded
                // field that already holds it is not a change.
                if (IsLoading)
                {
                    LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.DeliveryPriority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  deliveryPriority != newValue)
                {
                    LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
                }

                deliveryPriority = newValue;
            }
        }
        #endregion
        #region ReadOnly
        /// <summary>
        /// This only runs the base behaviour; this entity has no related entities to mark
        /// read-only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion
    }
}
