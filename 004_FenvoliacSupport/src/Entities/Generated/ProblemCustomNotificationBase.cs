using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	/// This is the abstract class for <see cref="ProblemCustomNotification"/> that should contain all code that is shared
	/// between the generated and non-generated versions of this object.
	///</summary>
	public abstract class ProblemCustomNotificationBase : EntityBase
	{
		/// <summary>
		/// This is the private load span used to control lazy loading of this Entity.
		/// </summary>
		private ProblemCustomNotificationLoadSpan loadSpan;

		#region Constructors

		public ProblemCustomNotificationBase()
			: this(0)
		{
		}

		public ProblemCustomNotificationBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// A null span is replaced by a fresh one built with false. Otherwise a new instance is
		/// built from the argument instead of storing it; SetLoadSpan stores its argument as is.
		/// </summary>
		public ProblemCustomNotificationBase(int identifier, ProblemCustomNotificationLoadSpan problemCustomNotificationLoadSpan)
			: base(identifier)
		{
            if (problemCustomNotificationLoadSpan == null)
            {
                this.loadSpan = new ProblemCustomNotificationLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ProblemCustomNotificationLoadSpan(problemCustomNotificationLoadSpan);
            }

		}

		#endregion

		#region Properties

		/// <summary>
		/// This is the load span for this entity and is used to control lazy loading frmo the data store.
		/// </summary>
		public ProblemCustomNotificationLoadSpan LoadSpan
		{
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ProblemCustomNotificationLoadSpan(false);
                }
                return this.loadSpan;
            }
		}

		protected string subject = string.Empty;
		/// <summary>
		/// This is the Subject property of this instance.
		/// </summary>
		public virtual string Subject
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.Subject.State == LoadSpanState.NotLoaded)
				{
					// Reached only for stored entities outside loading. A read during a fill
					// returns the field as it stands instead of calling Fill again. LogLazyLoad
					// fires once per field because Load is set true before Fill.
					if (!this.LoadSpan.Subject.Load)
					{
						LogLazyLoad();
						this.loadSpan.Subject.Load = true;
					}
					// The cast throws InvalidCastException unless the runtime type is
					// ProblemCustomNotification.
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return subject;
			}
			set
			{
				VerifyIsEditable();
				// Null is stored as empty and whitespace is trimmed. Setting "  Outage " then
				// "Outage" on a loaded field marks Dirty only on the first set.
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					// Fills from the store end as Loaded, not Dirty, so freshly read entities have
					// no pending changes.
					this.LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unloaded fields go Dirty even when the value matches. The comparison reads
					// the field, so setting never loads from the store.
					if ((this.LoadSpan.Subject.State == LoadSpanState.NotLoaded) || (this.subject != newValue))
					{
						this.LoadSpan.Subject.SetState(LoadSpanState.Dirty);
					}
				}

				this.subject = newValue;
			}
		}

		protected string message = string.Empty;
		/// <summary>
		/// This is the Message property of this instance.
		/// </summary>
		public virtual string Message
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.Message.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Message.Load)
					{
						LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return message;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.Message.State == LoadSpanState.NotLoaded) || (this.message != newValue))
					{
						this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
					}
				}

				this.message = newValue;
			}
		}

		protected bool includeAttachments;
		/// <summary>
		/// This is the IncludeAttachments property of this instance.
		/// </summary>
		public virtual bool IncludeAttachments
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IncludeAttachments.Load)
					{
						LogLazyLoad();
						this.loadSpan.IncludeAttachments.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return includeAttachments;
			}
			set
			{
				VerifyIsEditable();
				// Setting false on an unloaded stored entity still marks Dirty, although false is
				// also the unloaded field value.
				bool newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded) || (this.includeAttachments != newValue))
					{
						this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
					}
				}

				this.includeAttachments = newValue;
			}
		}

		/// <summary>
		/// New entities never lazy-load, so Guid.Empty and the defaults below stand until set.
		/// </summary>
		protected Guid guid = Guid.Empty;
		/// <summary>
		/// This is the Guid property of this instance.
		/// </summary>
		public virtual Guid Guid
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return guid;
			}
			set
			{
				VerifyIsEditable();
				Guid newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.Guid.State == LoadSpanState.NotLoaded) || (this.guid != newValue))
					{
						this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}

				this.guid = newValue;
			}
		}

		/// <summary>
		/// Returned for new entities, and during loading before the store sets it.
		/// </summary>
		protected ProblemNotificationEvent notificationEvent = ProblemNotificationEvent.None;
		/// <summary>
		/// This is the NotificationEvent property of this instance.
		/// </summary>
		public virtual ProblemNotificationEvent NotificationEvent
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.NotificationEvent.Load)
					{
						LogLazyLoad();
						this.loadSpan.NotificationEvent.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return notificationEvent;
			}
			set
			{
				VerifyIsEditable();
				ProblemNotificationEvent newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Enum values compare by value. Once Dirty, a field stays Dirty even when set
					// back to its loaded value.
					if ((this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded) || (this.notificationEvent != newValue))
					{
						this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
					}
				}

				this.notificationEvent = newValue;
			}
		}

		protected IncidentNotificationRecipient recipients = IncidentNotificationRecipient.None;
		/// <summary>
		/// This is the Recipients property of this instance.
		/// </summary>
		public virtual IncidentNotificationRecipient Recipients
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Recipients.Load)
					{
						LogLazyLoad();
						this.loadSpan.Recipients.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return recipients;
			}
			set
			{
				VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded) || (this.recipients != newValue))
					{
						this.LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
					}
				}

				this.recipients = newValue;
			}
		}

		protected EmailPriority deliveryPriority = EmailPriority.Null;
		/// <summary>
		/// This is the DeliveryPriority property of this instance.
		/// </summary>
		public virtual EmailPriority DeliveryPriority
		{
			get
			{
				// Lazy Loading
				if ((!IsLoading) && (!IsNew) && this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DeliveryPriority.Load)
					{
						LogLazyLoad();
						this.loadSpan.DeliveryPriority.Load = true;
					}
					ProblemCustomNotificationService.Fill((ProblemCustomNotification)this);
				}

				return deliveryPriority;
			}
			set
			{
				VerifyIsEditable();
				EmailPriority newValue = value;

				if (IsLoading)
				{
					this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded) || (this.deliveryPriority != newValue))
					{
						this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
					}
				}

				this.deliveryPriority = newValue;
			}
		}

		/// <summary>
		/// This method allows us to set the load span for this object directly.
		/// </summary>
		/// <param name="loadSpan">The load span to set this to.</param>
		internal void SetLoadSpan(ProblemCustomNotificationLoadSpan loadSpan)
		{
			// The given instance is kept itself, so changes to it are shared with any other
			// holder.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		#endregion

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
	}
}
