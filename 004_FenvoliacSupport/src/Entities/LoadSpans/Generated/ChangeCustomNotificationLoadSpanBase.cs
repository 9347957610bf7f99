using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNotification table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public abstract class ChangeCustomNotificationLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Seven fields, each null until its getter first runs. The copy constructor,
		/// LoadProperties, IsBaseDirty, Merge and LoadAllProperties each name all seven; a field
		/// left out of one list is silently ignored there.
		/// </summary>
		private LoadSpanProperty subject;
		private LoadSpanProperty message;
		private LoadSpanProperty includeAttachments;
		private LoadSpanProperty guid;
		private LoadSpanProperty notificationEvent;
		private LoadSpanProperty recipients;
		private LoadSpanProperty deliveryPriority;

		/// <summary>
		/// Chains to this(false, null), so the copy starts empty with no instantiating span, then
		/// takes the source's Load flags; property states are not copied.
		/// </summary>
		protected ChangeCustomNotificationLoadSpanBase(ChangeCustomNotificationLoadSpanBase loadSpan) :
			this(false, null)
		{
			Load = loadSpan.Load;
			Subject.Load = loadSpan.Subject.Load;
			Message.Load = loadSpan.Message.Load;
			IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
			Guid.Load = loadSpan.Guid.Load;
			NotificationEvent.Load = loadSpan.NotificationEvent.Load;
			Recipients.Load = loadSpan.Recipients.Load;
			DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
		}

		protected ChangeCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
			// nothing to do here
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Subject property.
		/// </summary>
		public LoadSpanProperty Subject
		{
			get
			{
				// The getter allocates on first use and ties the property to this span, so callers
				// never see null.
				if(subject == null)
					subject = new LoadSpanProperty(this);

				return subject;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Message property.
		/// </summary>
		public LoadSpanProperty Message
		{
			get
			{
				if(message == null)
					message = new LoadSpanProperty(this);

				return message;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the IncludeAttachments property.
		/// </summary>
		public LoadSpanProperty IncludeAttachments
		{
			get
			{
				if(includeAttachments == null)
					includeAttachments = new LoadSpanProperty(this);

				return includeAttachments;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Guid property.
		/// </summary>
		public LoadSpanProperty Guid
		{
			// Within this class Guid refers to this property, not the System.Guid type.
			get
			{
				if(guid == null)
					guid = new LoadSpanProperty(this);

				return guid;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the NotificationEvent property.
		/// </summary>
		public LoadSpanProperty NotificationEvent
		{
			get
			{
				if(notificationEvent == null)
					notificationEvent = new LoadSpanProperty(this);

				return notificationEvent;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Recipients property.
		/// </summary>
		public LoadSpanProperty Recipients
		{
			get
			{
				if(recipients == null)
					recipients = new LoadSpanProperty(this);

				return recipients;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the DeliveryPriority property.
		/// </summary>
		public LoadSpanProperty DeliveryPriority
		{
			get
			{
				if(deliveryPriority == null)
					deliveryPriority = new LoadSpanProperty(this);

				return deliveryPriority;
			}
		}

		/// <summary>
		/// Returns true if any property of the LoadSpan is to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True as soon as any one field is selected; the span's own Load flag is not
				// consulted. Calling this builds every property not yet accessed.
				return 
					Subject.Load || 
					Message.Load || 
					IncludeAttachments.Load || 
					Guid.Load || 
					NotificationEvent.Load || 
					Recipients.Load || 
					DeliveryPriority.Load || 
					false;
			}
		}

		/// <summary>
		/// Returns true if the LoadSpan has any dirty properties that need to be saved.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// Dirty means at least one field's State equals LoadSpanState.Dirty; the trailing
				// false is a no-op.
				return 
					Subject.State.Equals(LoadSpanState.Dirty) || 
					Message.State.Equals(LoadSpanState.Dirty) || 
					IncludeAttachments.State.Equals(LoadSpanState.Dirty) || 
					Guid.State.Equals(LoadSpanState.Dirty) || 
					NotificationEvent.State.Equals(LoadSpanState.Dirty) || 
					Recipients.State.Equals(LoadSpanState.Dirty) || 
					DeliveryPriority.State.Equals(LoadSpanState.Dirty) || 
					false;
			}
		}

		/// <summary>
		/// Merges the LoadSPan properties with another load span.  This will only evaluate the load span properties
		/// that are available on both types of LoadSpans.
		/// </summary>
		internal virtual void Merge(ChangeCustomNotificationLoadSpan loadSpan)
		{
			// Loads are ORed: {Subject} merged with {Message, Recipients} selects all three, and a
			// merge never clears a selection. A null loadSpan throws a NullReferenceException.
			Subject.Load = Subject.Load || loadSpan.Subject.Load;
			Message.Load = Message.Load || loadSpan.Message.Load;
			IncludeAttachments.Load = IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			NotificationEvent.Load = NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			Recipients.Load = Recipients.Load || loadSpan.Recipients.Load;
			DeliveryPriority.Load = DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;

			Subject.SetState(loadSpan.Subject.State);
			Message.SetState(loadSpan.Message.State);			
			IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);			
			Guid.SetState(loadSpan.Guid.State);			
			NotificationEvent.SetState(loadSpan.NotificationEvent.State);			
			Recipients.SetState(loadSpan.Recipients.State);			
			DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
		}

		/// <summary>
		/// Causes all LoadSpan properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Only the seven field flags are set; this span's own Load flag stays as it was.
			Subject.Load = true;
			Message.Load = true;
			IncludeAttachments.Load = true;
			Guid.Load = true;
			NotificationEvent.Load = true;
			Recipients.Load = true;
			DeliveryPriority.Load = true;
		}
	}
}
