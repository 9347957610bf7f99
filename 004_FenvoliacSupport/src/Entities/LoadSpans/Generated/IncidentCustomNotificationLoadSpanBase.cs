/*
 * Describes which seven columns of an incident custom notification a load should include and the
 * state of each, through LoadSpanProperty objects owned by this span. No property object exists
 * until its getter runs. The copy constructor copies the Load flags only. Merge widens the flags
 * with an OR and then takes the other span's states. LoadProperties reports whether any flag is
 * set, and IsBaseDirty reports whether any column is Dirty. All of these members cover the same
 * seven columns in the same order.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentCustomNotificationLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		/// <summary>
		/// Null until the matching property getter runs; the getter then stores an object owned by
		/// this span.
		/// </summary>
		private LoadSpanProperty subject;
		private LoadSpanProperty message;
		private LoadSpanProperty includeAttachments;
		private LoadSpanProperty guid;
		private LoadSpanProperty notificationEvent;
		private LoadSpanProperty recipients;
		private LoadSpanProperty deliveryPriority;
		
		#endregion
		
		#region constructor
		/// <summary>
		/// Copies the span-level flag and seven column flags. States are left as new
		/// LoadSpanProperty objects have them, so a copy of a dirty span is not itself dirty unless
		/// that is the initial state.
		/// </summary>
		protected IncidentCustomNotificationLoadSpanBase(IncidentCustomNotificationLoadSpanBase loadSpan)
			: this(false, null)
		{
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
		/// Passes both arguments unchanged to LoadSpanBase; this class adds no setup of its own.
		/// </summary>
		protected IncidentCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty Subject
		{
			get
			{
				if (this.subject == null)
				{
					// Built once with this span as owner. Every later read, including those from
					// Merge and the copy constructor, gets this same object.
					this.subject = new LoadSpanProperty(this);
				}
				
				return this.subject;
			}
		}
		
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
		
		public LoadSpanProperty NotificationEvent
		{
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
		
		internal virtual bool LoadProperties
		{
			get
			{
				// Columns are tested in declaration order and the first true flag ends the test.
				// For example, with Subject.Load true, the getters for the remaining six columns
				// are not called by this check.
				return (this.Subject.Load || this.Message.Load || this.IncludeAttachments.Load ||
					this.Guid.Load || this.NotificationEvent.Load || this.Recipients.Load ||
					this.DeliveryPriority.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				// Covers only these seven columns. A subclass that adds its own members has to
				// check their state separately.
				return (this.Subject.State.Equals(LoadSpanState.Dirty) ||
				        this.Message.State.Equals(LoadSpanState.Dirty) ||
				        this.IncludeAttachments.State.Equals(LoadSpanState.Dirty) ||
				        this.Guid.State.Equals(LoadSpanState.Dirty) ||
				        this.NotificationEvent.State.Equals(LoadSpanState.Dirty) ||
				        this.Recipients.State.Equals(LoadSpanState.Dirty) ||
				        this.DeliveryPriority.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentCustomNotificationLoadSpan loadSpan)
		{
			// The flags are combined before any state is set. A true flag on either side gives
			// true, for example Recipients false here and true there gives true.
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.IncludeAttachments.Load = this.IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			this.Recipients.Load = this.Recipients.Load || loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = this.DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;
			// Each column takes the other span's state through SetState, even a column whose flag
			// is false on both sides.
			this.Subject.SetState(loadSpan.Subject.State);
			this.Message.SetState(loadSpan.Message.State);
			this.IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
			this.Recipients.SetState(loadSpan.Recipients.State);
			this.DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
		}
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			// Sets the seven column flags only; the span-level Load flag is left as it was.
			this.Subject.Load = true;
			this.Message.Load = true;
			this.IncludeAttachments.Load = true;
			this.Guid.Load = true;
			this.NotificationEvent.Load = true;
			this.Recipients.Load = true;
			this.DeliveryPriority.Load = true;
		}
		
		#endregion
	} // end class IncidentCustomNotificationLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
