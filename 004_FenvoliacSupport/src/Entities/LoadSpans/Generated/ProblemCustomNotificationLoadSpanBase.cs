/*
 * Tracks which of seven notification values should be loaded and what change state each carries.
 * Each value has a flag-and-state pair that its getter builds on first use, passing this span to
 * it, and the members below reach pairs through those getters. The copy constructor clones load
 * flags from another span, Merge ORs in another span's flags and passes its states on, and
 * LoadAllProperties flags all seven. LoadProperties and IsBaseDirty each reduce the pairs to one
 * boolean that is true if any pair qualifies.
 */
using System;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Provides the base class for the <see cref="ProblemCustomNotificationLoadSpan"/> helper class.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be used directly in the context of a controller/view or display renderer.
	/// Changes here will be lost on generation.
	/// </remarks>
	public abstract class ProblemCustomNotificationLoadSpanBase : LoadSpanBase
	{
		#region Fields

		/// <summary>
		/// Each field is null until its getter first runs, so no pair exists for a value that was
		/// never read.
		/// </summary>
		private LoadSpanProperty subject;
		private LoadSpanProperty message;
		private LoadSpanProperty includeAttachments;
		private LoadSpanProperty guid;
		private LoadSpanProperty notificationEvent;
		private LoadSpanProperty recipients;
		private LoadSpanProperty deliveryPriority;

		#endregion Fields
		#region Constructors

		/// <summary>
		/// Builds an empty span through the other constructor, then copies the span-level Load and
		/// each value's Load. State values are not copied.
		/// </summary>
		protected ProblemCustomNotificationLoadSpanBase(
			ProblemCustomNotificationLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Set load for whole load span.
			this.Load = loadSpan.Load;
			// The source's getters also run here, creating any pairs the source lacked.
			this.Subject.Load = loadSpan.Subject.Load;
			this.Message.Load = loadSpan.Message.Load;
			this.IncludeAttachments.Load = loadSpan.IncludeAttachments.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.NotificationEvent.Load = loadSpan.NotificationEvent.Load;
			this.Recipients.Load = loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = loadSpan.DeliveryPriority.Load;
		}

		/// <summary>
		/// Hands both arguments straight to LoadSpanBase; nothing in this body flags any value.
		/// </summary>
		protected ProblemCustomNotificationLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors
	
		#region Properties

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
		#endregion

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				// Evaluated left to right with a short-circuit OR. If only DeliveryPriority is
				// flagged, all seven getters run before true is returned; if Subject is flagged,
				// only one runs.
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
				// Compares each pair's State to LoadSpanState.Dirty, and one Dirty pair suffices.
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
		/// Merging is one-way for flags: a value flagged on either side ends flagged, so a merge
		/// never clears a flag.
		/// </summary>
		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNotificationLoadSpan loadSpan)
		{
			// Merge the load span with the existing values and refresh the state.
			this.Subject.Load = this.Subject.Load || loadSpan.Subject.Load;
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.IncludeAttachments.Load = this.IncludeAttachments.Load || loadSpan.IncludeAttachments.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			this.Recipients.Load = this.Recipients.Load || loadSpan.Recipients.Load;
			this.DeliveryPriority.Load = this.DeliveryPriority.Load || loadSpan.DeliveryPriority.Load;

			// Every value's incoming state goes to SetState, including values that neither side
			// flags.
			this.Subject.SetState(loadSpan.Subject.State);
			this.Message.SetState(loadSpan.Message.State);
			this.IncludeAttachments.SetState(loadSpan.IncludeAttachments.State);
			this.Guid.SetState(loadSpan.Guid.State);
			this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
			this.Recipients.SetState(loadSpan.Recipients.State);
			this.DeliveryPriority.SetState(loadSpan.DeliveryPriority.State);
		}

		public override void LoadAllProperties()
		{
			// Each getter call here also creates any missing pair.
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
