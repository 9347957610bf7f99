/*
 * Tracks load requests and states for seven values of a service contract custom notification:
 * Subject, Message, IncludeAttachments, Guid, NotificationEvent, Recipients and DeliveryPriority.
 * All seven are plain LoadSpanProperty objects created on first read, so there is no recursive
 * copy or merge. A span is built either fresh through the protected constructor or as a
 * flag-for-flag copy of another one. Merge ORs a second span's flags into it and then passes on
 * its states. LoadProperties and IsBaseDirty report whether any flag is set or any state is Dirty.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ServiceContractCustomNotificationLoadSpanBase : LoadSpanBase
	{
		#region Fields

		private LoadSpanProperty subject;
		private LoadSpanProperty message;
		private LoadSpanProperty includeAttachments;
		private LoadSpanProperty guid;
		private LoadSpanProperty notificationEvent;
		private LoadSpanProperty recipients;
		private LoadSpanProperty deliveryPriority;

		#endregion Fields

		#region Constructors

		protected ServiceContractCustomNotificationLoadSpanBase(ServiceContractCustomNotificationLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Copies the span's own Load and then the seven flags in declaration order; states are
			// not copied.
			this.Load = loadSpan.Load;
			this.Subject.Load = loadSpan.Subject.Load;
			this.Message.Load = loadSpan.Message.Load;
			this.IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.NotificationEvent.Load = loadSpan.NotificationEvent.Load;
			this.Recipients.Load = loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
		}

		/// <summary>
		/// Forwards both arguments to LoadSpanBase without change.
		/// </summary>
		protected ServiceContractCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors

		#region Properties

		// Primitive Properties
		public LoadSpanProperty Subject
		{
			get
			{
				if (this.subject == null)
				{
					this.subject = new LoadSpanProperty(this);
				}
				return this.subject;
			}
		}

		// Primitive Properties
		public LoadSpanProperty Message
		{
			get
			{
				if (this.message == null)
				{
					this.message = new LoadSpanProperty(this);
				}
				return this.message;
			}
		}

		// Primitive Properties
		public LoadSpanProperty IncludeAttachments
		{
			get
			{
				if (this.includeAttachments == null)
				{
					this.includeAttachments = new LoadSpanProperty(this);
				}
				return this.includeAttachments;
			}
		}

		// Primitive Properties
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
				{
					this.guid = new LoadSpanProperty(this);
				}
				return this.guid;
			}
		}

		// Navigation Properties
		public LoadSpanProperty NotificationEvent
		{
			// NotificationEvent, Recipients and DeliveryPriority sit under the navigation heading
			// but hold a LoadSpanProperty, not a nested span. They therefore get no Merge call or
			// copy constructor of their own and are handled exactly like the scalar flags.
			get
			{
				if (this.notificationEvent == null)
				{
					this.notificationEvent = new LoadSpanProperty(this);
				}
				return this.notificationEvent;
			}
		}
		public LoadSpanProperty Recipients
		{
			get
			{
				if (this.recipients == null)
				{
					this.recipients = new LoadSpanProperty(this);
				}
				return this.recipients;
			}
		}
		public LoadSpanProperty DeliveryPriority
		{
			get
			{
				if (this.deliveryPriority == null)
				{
					this.deliveryPriority = new LoadSpanProperty(this);
				}
				return this.deliveryPriority;
			}
		}

		#endregion Properties

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				// A fresh span reads false. Setting only Recipients.Load makes it true, after the
				// getters for Subject through NotificationEvent have run and created their
				// properties.
				return
					this.Subject.Load ||
					this.Message.Load ||
					this.IncludeAttachments.Load ||
					this.Guid.Load ||
					this.NotificationEvent.Load ||
					this.Recipients.Load ||
					this.DeliveryPriority.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Compares each of the seven states with LoadSpanState.Dirty and stops at the
				// first match.
				return
					this.Subject.State.Equals(LoadSpanState.Dirty) ||
					this.Message.State.Equals(LoadSpanState.Dirty) ||
					this.IncludeAttachments.State.Equals(LoadSpanState.Dirty) ||
					this.Guid.State.Equals(LoadSpanState.Dirty) ||
					this.NotificationEvent.State.Equals(LoadSpanState.Dirty) ||
					this.Recipients.State.Equals(LoadSpanState.Dirty) ||
					this.DeliveryPriority.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Example: this span requests Subject and the argument requests Message; afterwards both
		/// are requested, and each property then receives the argument's State through SetState.
		/// </summary>
		internal virtual void Merge(ServiceContractCustomNotificationLoadSpan loadSpan) 
		{
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.IncludeAttachments.Load = this.IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			this.Recipients.Load = this.Recipients.Load || loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = this.DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;

			this.Subject.SetState(loadSpan.Subject.State);
			this.Message.SetState(loadSpan.Message.State);
			this.IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
			this.Recipients.SetState(loadSpan.Recipients.State);
			this.DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
		}

		/// <summary>
		/// Sets all seven flags, including the three under the navigation heading.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Subject.Load = true;
			this.Message.Load = true;
			this.IncludeAttachments.Load = true;
			this.Guid.Load = true;
			this.NotificationEvent.Load = true;
			this.Recipients.Load = true;
			this.DeliveryPriority.Load = true;
		}

		#endregion Methods
	}
}
