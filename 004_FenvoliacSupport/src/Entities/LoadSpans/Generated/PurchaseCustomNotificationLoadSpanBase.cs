using System;
using System.Web;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Records which custom notification fields are to be loaded or saved. All seven are plain
	/// flags with no nested span.
	/// </summary>
	public abstract class PurchaseCustomNotificationLoadSpanBase : LoadSpanBase
	{
		#region Properties

		LoadSpanProperty subject;
		public LoadSpanProperty Subject
		{
			get
			{
				// Built on first read and owned by this span. The checks below read all seven
				// getters, so they create all seven properties.
				if (subject == null)
					subject = new LoadSpanProperty(this);
				return subject;
			}
		}

		LoadSpanProperty message;
		public LoadSpanProperty Message
		{
			get
			{
				if (message == null)
					message = new LoadSpanProperty(this);
				return message;
			}
		}

		LoadSpanProperty includeAttachments;
		public LoadSpanProperty IncludeAttachments
		{
			get
			{
				if (includeAttachments == null)
					includeAttachments = new LoadSpanProperty(this);
				return includeAttachments;
			}
		}

		/// <summary>
		/// Inside this class the simple name Guid resolves to this property, not System.Guid. Use
		/// the qualified name for the type.
		/// </summary>
		LoadSpanProperty guid;
		public LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
					guid = new LoadSpanProperty(this);
				return guid;
			}
		}

		LoadSpanProperty notificationEvent;
		public LoadSpanProperty NotificationEvent
		{
			get
			{
				if (notificationEvent == null)
					notificationEvent = new LoadSpanProperty(this);
				return notificationEvent;
			}
		}

		LoadSpanProperty recipients;
		public LoadSpanProperty Recipients
		{
			get
			{
				if (recipients == null)
					recipients = new LoadSpanProperty(this);
				return recipients;
			}
		}

		LoadSpanProperty deliveryPriority;
		public LoadSpanProperty DeliveryPriority
		{
			get
			{
				if (deliveryPriority == null)
					deliveryPriority = new LoadSpanProperty(this);
				return deliveryPriority;
			}
		}

		#endregion

		#region Constructors

		///<summary>
		/// Constructs a deep copy of the specified <c>PurchaseCustomNotificationLoadSpan</c> instance and returns the copy.
		/// This useful when creating new load spans that are to be assigned unrelated requiredload spans.
		/// Otherwise, one end of the impacted references relationships would be considered stale
		/// (i.e. where load==false).
		///</summary>
		protected PurchaseCustomNotificationLoadSpanBase(PurchaseCustomNotificationLoadSpanBase loadSpan) : this(false, null)
		{
			// The copy is tied to no instantiating span. It takes each field's Load flag but none
			// of the states.
			this.Load = loadSpan.Load;

			this.Subject.Load = loadSpan.Subject.Load;
			this.Message.Load = loadSpan.Message.Load;
			this.IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.NotificationEvent.Load = loadSpan.NotificationEvent.Load;
			this.Recipients.Load = loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
		}

		///<summary>
		/// The <c>LoadSpan</c> constructor sets all properties to <c>load=false</c>.
		/// This constructor is protected for extendability only.  It allows developers to extend
		/// the generated class here: <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNotificationLoadSpan"/>
		///</summary>
		protected PurchaseCustomNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		#endregion

		internal virtual bool LoadProperties
		{
			get
			{
				// True as soon as one field is flagged, e.g. Recipients alone. The span's own Load
				// is not tested.
				return this.Subject.Load ||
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
				// Dirty if any one of the seven properties is in the Dirty state; the span's own
				// state is not read here.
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
		
		internal virtual void Merge(PurchaseCustomNotificationLoadSpan loadSpan)
		{
			//merge load flags first
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;
			// OR merge: the result loads every field either span loads, and no flag is turned off.
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.IncludeAttachments.Load = this.IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			this.Recipients.Load = this.Recipients.Load || loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = this.DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;

			//merge state second
			this.Subject.SetState(loadSpan.Subject.State);
			// States from the other span are applied to every field, whatever that field's Load
			// flag is after the merge.
			this.Message.SetState(loadSpan.Message.State);
			this.IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
			this.Recipients.SetState(loadSpan.Recipients.State);
			this.DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);

		}

		///<summary>
		/// Sets the <c>Load</c> attribute on all properties to <c>true</c>.
		/// This makes all object properties eligible to load on the next
		/// call to <c>LoadObjects</c>.  If there are dirty properties, they
		/// will be persisted on the next call to <c>SaveObjects</c>.
		/// The user should set individual property flags to <c>false</c> if
		/// those properties should not be persisted.
		///</summary>
		public override void LoadAllProperties()
		{
			// Only per-field flags are set; the span's own Load flag is left unchanged.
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
