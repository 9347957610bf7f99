/*
 * Abstract base for a purchase custom notification holding Subject, Message, IncludeAttachments,
 * Guid, NotificationEvent, Recipients and DeliveryPriority, each loaded lazily through
 * PurchaseCustomNotificationService.Fill. A getter fetches only for a persisted entity outside a
 * load whose field is NotLoaded, and the first such fetch for a field sets its Load flag and logs
 * it. Setters call VerifyIsEditable first. They then mark the field Loaded while the loader
 * assigns it, or Dirty when the field was never loaded or the value changed. The per-field states
 * live in one load span owned by the entity or shared through SetLoadSpan.
 */
using System;

using Fenvolia.cSupport.Data;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;



namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseCustomNotificationBase : EntityBase
	{


  		public PurchaseCustomNotificationBase() : this(0) {}


		public PurchaseCustomNotificationBase(int identifier) : this(identifier, null) { }		
		/// <summary>
		/// A null span yields a new span built with false. A given span only seeds a new instance,
		/// so the caller's span is not aliased.
		/// </summary>
		public PurchaseCustomNotificationBase(int identifier, PurchaseCustomNotificationLoadSpan purchaseCustomNotificationLoadSpan) : base(identifier) 
		{
			if (purchaseCustomNotificationLoadSpan == null)
			{
				this.loadSpan = new PurchaseCustomNotificationLoadSpan(false);
				return;
			}
			this.loadSpan = new PurchaseCustomNotificationLoadSpan(purchaseCustomNotificationLoadSpan);
		}



		private PurchaseCustomNotificationLoadSpan loadSpan;
		/// <summary>
		/// Recreates the span when the field is null, so every property can query its field state
		/// without a null check.
		/// </summary>
		public PurchaseCustomNotificationLoadSpan LoadSpan
		{
      		get
      		{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseCustomNotificationLoadSpan(false);
				}
				return this.loadSpan;
			}
		}



        protected string subject = string.Empty;

 		public virtual string Subject
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				// New entities and entities in mid-load skip fetching and return the field
				// default. A persisted entity with Subject NotLoaded triggers Fill on itself cast
				// to PurchaseCustomNotification.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Subject.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Subject.Load)
					{
						LogLazyLoad();
						this.loadSpan.Subject.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.subject;
			}

			set
			{
				VerifyIsEditable();

				// Null turns into empty and the text is trimmed before comparing, so an unchanged
				// trimmed subject on a loaded field stays clean.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Subject.State == LoadSpanState.NotLoaded || this.subject != newValue)
				{
					this.LoadSpan.Subject.SetState(LoadSpanState.Dirty);
				}

				this.subject = newValue;
			}
		}


        protected string message = string.Empty;

 		public virtual string Message
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Message.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Message.Load)
					{
						LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.message;
			}

			set
			{
				VerifyIsEditable();

				// The same null-to-empty and trim rule as Subject applies, so a message of only
				// spaces is stored as empty.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Message.State == LoadSpanState.NotLoaded || this.message != newValue)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
				}

				this.message = newValue;
			}
		}


        /// <summary>
        /// Defaults to false. Setting false on a NotLoaded field outside a load still marks it
        /// Dirty.
        /// </summary>
        protected bool includeAttachments;

 		public virtual bool IncludeAttachments
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				// Outside a load, a persisted entity whose IncludeAttachments is NotLoaded
				// triggers Fill on first read.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IncludeAttachments.Load)
					{
						LogLazyLoad();
						this.loadSpan.IncludeAttachments.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.includeAttachments;
			}

			set
			{
				VerifyIsEditable();

				bool newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncludeAttachments.State == LoadSpanState.NotLoaded || this.includeAttachments != newValue)
				{
					this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
				}

				this.includeAttachments = newValue;
			}
		}


        /// <summary>
        /// Guid.Empty until it is loaded or set.
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;

 		public virtual System.Guid Guid
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.guid;
			}

			set
			{
				VerifyIsEditable();

				System.Guid newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != newValue)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}

				this.guid = newValue;
			}
		}


        /// <summary>
        /// Starts at PurchaseNotificationEvent.None until it is loaded or set.
        /// </summary>
        protected PurchaseNotificationEvent notificationEvent = PurchaseNotificationEvent.None;

 		public virtual PurchaseNotificationEvent NotificationEvent
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.NotificationEvent.Load)
					{
						LogLazyLoad();
						this.loadSpan.NotificationEvent.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.notificationEvent;
			}

			set
			{
				VerifyIsEditable();

				PurchaseNotificationEvent newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded || this.notificationEvent != newValue)
				{
					this.LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
				}

				this.notificationEvent = newValue;
			}
		}


        /// <summary>
        /// Starts at IncidentNotificationRecipient.None. The setter stores the value as given and
        /// compares it with != like any other enum.
        /// </summary>
        protected IncidentNotificationRecipient recipients = IncidentNotificationRecipient.None;

 		public virtual IncidentNotificationRecipient Recipients
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Recipients.Load)
					{
						LogLazyLoad();
						this.loadSpan.Recipients.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.recipients;
			}

			set
			{
				VerifyIsEditable();

				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Recipients.State == LoadSpanState.NotLoaded || this.recipients != newValue)
				{
					this.LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
				}

				this.recipients = newValue;
			}
		}


        /// <summary>
        /// Starts at EmailPriority.Null until it is loaded or set.
        /// </summary>
        protected EmailPriority deliveryPriority = EmailPriority.Null;

 		public virtual EmailPriority DeliveryPriority
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DeliveryPriority.Load)
					{
						LogLazyLoad();
						this.loadSpan.DeliveryPriority.Load = true;
					}
					PurchaseCustomNotificationService.Fill((PurchaseCustomNotification)this);
				}
				return this.deliveryPriority;
			}

			set
			{
				VerifyIsEditable();

				EmailPriority newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DeliveryPriority.State == LoadSpanState.NotLoaded || this.deliveryPriority != newValue)
				{
					this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
				}

				this.deliveryPriority = newValue;
			}
		}


		/// <summary>
		/// Uses the given span instance itself so that it can be shared. A null argument throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(PurchaseCustomNotificationLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// This type holds no nested entities, so only the base read-only state applies.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

		}
	}
}
