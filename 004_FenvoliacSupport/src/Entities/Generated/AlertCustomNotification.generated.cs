/*
 * Shared base for the alert custom notification entity. It keeps four persisted fields, and each
 * one has its own entry in an AlertCustomNotificationLoadSpan that records its state. A getter on
 * a persisted entity whose field is still in the Default state calls
 * AlertCustomNotificationService.Fill on itself before returning the field. The first such read
 * also logs and sets the entry's Load flag. A setter requires an editable entity and marks the
 * entry Loaded during loading, or Dirty when the entry is New or the value changes. Fill takes the
 * concrete type, so every instance must be an AlertCustomNotification for the cast to work.
 */
using System;
using System.Linq.Expressions;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class AlertCustomNotificationBase : EntityBase
    {
        #region Local Values

        /// <summary>
        /// Strings start empty and never become null, because the setters turn null into an empty
        /// string.
        /// </summary>
        protected string subject = string.Empty;
        protected string message = string.Empty;
        protected Guid guid = Guid.Empty;
        /// <summary>
        /// EmailPriority.Null is the value before anything is loaded or assigned.
        /// </summary>
        protected EmailPriority deliveryPriority = EmailPriority.Null;

        #endregion

        #region Private Values

        /// <summary>
        /// Per-field state tracker. The getters and setters read and write it on each access.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationLoadSpan loadSpan;

        #endregion

        #region Constructors

        /// <summary>
        /// Both shorter constructors pass through to the full one with identifier 0 and no span.
        /// </summary>
        public AlertCustomNotificationBase()
            : this(0) { }

        public AlertCustomNotificationBase(int identifier)
            : this(identifier, null) { }

        public AlertCustomNotificationBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationLoadSpan alertCustomNotificationLoadSpan)
            : base(identifier)
        {
            // Without a span, the entity gets a default one built with false. With a span, the
            // field holds a new instance built from the argument, not the argument itself, unlike
            // SetLoadSpan.
            if (alertCustomNotificationLoadSpan == null)
            {
                this.loadSpan = new LoadSpans.AlertCustomNotificationLoadSpan(false);
            }
            else
            {
                this.loadSpan = new LoadSpans.AlertCustomNotificationLoadSpan(alertCustomNotificationLoadSpan);
            }
        }
        #endregion


        public Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationLoadSpan LoadSpan
        {
            get
            {
                // Recreates a default span if the field is null, so callers always get a usable
                // tracker.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new LoadSpans.AlertCustomNotificationLoadSpan(false);
                }
                return this.loadSpan;
            }
        }


        #region Properties

        #region Public Properties

        public virtual string Subject
        {
            get
            {
                // Loading is skipped while the entity is being filled or has never been saved, so
                // Fill cannot call back into itself through this getter.
                if (!IsLoading && !IsNew && LoadSpan.Subject.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.Subject.Load)
                    {
                        LogLazyLoad();
                        // Writes through the field directly. The LoadSpan getter above has already
                        // made sure it is not null.
                        this.loadSpan.Subject.Load = true;
                    }
                    AlertCustomNotificationService.Fill((AlertCustomNotification)this);
                }
                return this.subject;
            }
            set
            {
                VerifyIsEditable();

                // Trims before comparing, so assigning "Hi " over a stored "Hi" leaves the entry
                // clean unless it is New.
                string v = value == null ? string.Empty : value.Trim();

                // The state is updated before the field is written, because the Dirty check needs
                // the old value.
                if (IsLoading)
                {
                    LoadSpan.Subject.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Subject.State == LoadSpanState.New || this.subject != v)
                {
                    LoadSpan.Subject.SetState(LoadSpanState.Dirty);
                }


                this.subject = v;
            }
        }

        public virtual string Message
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Message.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.Message.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.Message.Load = true;
                    }
                    AlertCustomNotificationService.Fill((AlertCustomNotification)this);
                }
                return this.message;
            }
            set
            {
                VerifyIsEditable();

                // Handles null and trimming the same way as Subject.
                string v = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Message.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Message.State == LoadSpanState.New || this.message != v)
                {
                    LoadSpan.Message.SetState(LoadSpanState.Dirty);
                }


                this.message = v;
            }
        }

        public virtual Guid Guid
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.Guid.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.Guid.Load = true;
                    }
                    AlertCustomNotificationService.Fill((AlertCustomNotification)this);
                }
                return this.guid;
            }
            set
            {
                VerifyIsEditable();

                // Guids compare by value, so assigning an equal Guid does not mark the entry
                // Dirty.
                var v = value;

                if (IsLoading)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == LoadSpanState.New || this.guid != v)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }


                this.guid = v;
            }
        }

        public virtual EmailPriority DeliveryPriority
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.DeliveryPriority.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.DeliveryPriority.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.DeliveryPriority.Load = true;
                    }
                    AlertCustomNotificationService.Fill((AlertCustomNotification)this);
                }
                return this.deliveryPriority;
            }
            set
            {
                VerifyIsEditable();

                // An enum comparison, so reassigning the current priority leaves the state
                // unchanged.
                var v = value;

                if (IsLoading)
                {
                    LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.DeliveryPriority.State == LoadSpanState.New || this.deliveryPriority != v)
                {
                    LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
                }


                this.deliveryPriority = v;
            }
        }


        #endregion

        #region Internal Properties

        /// <summary>
        /// Unlike the constructor, this stores the given span instance itself. It rejects null so
        /// the field stays set.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationLoadSpan loadSpan)
        {
            if (loadSpan == null) { throw new ArgumentNullException("loadSpan"); }
            this.loadSpan = loadSpan;
        }

        #endregion

        #endregion


        #region Methods

        #region Internal Methods

        /// <summary>
        /// No extra fields to lock beyond what EntityBase handles.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion
    }
}
