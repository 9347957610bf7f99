/*
 * Holds a record's field values and tracks, through one shared load-span object, whether each
 * field is not loaded, loaded or dirty. Each property getter on a saved, non-loading entity whose
 * field is still NotLoaded marks that field for loading and calls RepWorkHistoryService.Fill to
 * populate the entity before returning the field. Setters check editability first, then mark the
 * field Loaded while loading or Dirty on change. The Owner and OwnerGroupIdentifier entities are
 * tied to this entity's sub-spans and kept read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	/// <summary>
	/// RepWorkHistoryBase represents the model of Fenvolia.cSupport.Entities.RepWorkHistory Entity.
	/// </summary>
	public abstract class RepWorkHistoryBase
		: EntityBase
	{
		/// <summary>Protected member for CreatedDate</summary>
		protected DateTime createdDate = System.DateTime.MinValue;

		/// <summary>Protected member for Entry</summary>
		protected string entry = string.Empty;

		/// <summary>Protected member for IncidentNumber</summary>
		protected string incidentNumber = string.Empty;

		/// <summary>Protected member for IsEditable</summary>
		protected bool isEditable;

		/// <summary>Private member for LoadSpan</summary>
		private LoadSpans.RepWorkHistoryLoadSpan loadSpan;

		/// <summary>Protected member for TimeWorked</summary>
		protected int timeWorked;

		/// <summary>Protected member for Owner</summary>
		protected SupportRepresentative owner;

		/// <summary>Protected member for OwnerGroupIdentifier</summary>
		protected Group ownerGroupIdentifier;


		/// <summary>CTor</summary>
		public RepWorkHistoryBase() : this(0) {}
		/// <summary>CTor</summary>
		public RepWorkHistoryBase(int identifier) : this(identifier, null) {	}

		/// <summary>CTor</summary>
		public RepWorkHistoryBase(
			int identifier, 
			Fenvolia.cSupport.Entities.LoadSpans.RepWorkHistoryLoadSpan repWorkHistoryLoadSpan) : base(identifier)
		{
			// A missing span is replaced by a fresh one built with false. A given span is passed
			// to the constructor of a new span, so this entity holds a separate span object rather
			// than the caller's instance.
			if (repWorkHistoryLoadSpan == null)
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.RepWorkHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.RepWorkHistoryLoadSpan(repWorkHistoryLoadSpan);
			}
		}

		public Fenvolia.cSupport.Entities.LoadSpans.RepWorkHistoryLoadSpan LoadSpan
		{
			get
			{
				// Recreates the span if the field is ever null, so the property getters below can
				// read sub-span states without null checks.
				if (this.loadSpan == null)
				{
					this.loadSpan = new LoadSpans.RepWorkHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		/// <summary> The CreatedDate property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.CreatedDate<br/>
		/// </summary>
		public virtual DateTime CreatedDate
		{
			get
			{
				// Lazy loading runs only for an entity that is neither new nor in the middle of
				// loading and whose field is still NotLoaded. Reads made while Fill is populating
				// the entity therefore return the raw field without calling Fill again.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					// The Load flag is set on the first lazy read, so LogLazyLoad runs once per
					// field. A later read that still finds NotLoaded calls Fill again without
					// logging.
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					// Fill receives the whole entity, cast to the concrete RepWorkHistory type.
					// The getter then returns whatever the backing field holds afterwards.
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				return this.createdDate;
			}
			set
			{
				// The editability check runs before any state or field change, so a rejected
				// assignment leaves both untouched.
				this.VerifyIsEditable();

				// Values assigned during loading mark the field Loaded rather than Dirty, so data
				// coming from Fill does not count as a user change.
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					// A field becomes Dirty if it was never loaded, even when the value equals the
					// default, or if the value differs. For example, with a loaded date X,
					// assigning X keeps its state, while assigning Y makes it Dirty.
					if ((this.LoadSpan.CreatedDate.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.createdDate != value))
					{
						this.LoadSpan.CreatedDate.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.createdDate = value;
			}
		}

		/// <summary> The Entry property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.Entry<br/>
		/// </summary>
		public virtual string Entry
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Entry.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Entry.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				return this.entry;
			}
			set
			{
				this.VerifyIsEditable();
				// The incoming value is normalised before comparing: null becomes empty and
				// whitespace is trimmed. With entry "abc" already loaded, assigning " abc " does
				// not mark the field Dirty.
				string newValue = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.Entry.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.entry != newValue))
					{
						this.LoadSpan.Entry.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				// Stores the same normalisation as newValue, so the getter never returns null or
				// untrimmed text.
				this.entry = value == null ? string.Empty : value.Trim();
			}
		}

		/// <summary> The IncidentNumber property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.IncidentNumber<br/>
		/// </summary>
		public virtual string IncidentNumber
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentNumber.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IncidentNumber.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IncidentNumber.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				return this.incidentNumber;
			}
			set
			{
				this.VerifyIsEditable();
				// Same normalisation as Entry. The comparison and the stored value both use the
				// trimmed, non-null form.
				string newValue = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.IncidentNumber.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.IncidentNumber.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.incidentNumber != newValue))
					{
						this.LoadSpan.IncidentNumber.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.incidentNumber = value == null ? string.Empty : value.Trim();
			}
		}

		/// <summary> The IsEditable property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.IsEditable<br/>
		/// </summary>
		public virtual bool IsEditable
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsEditable.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.IsEditable.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsEditable.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				return this.isEditable;
			}
			set
			{
				this.VerifyIsEditable();

				if (this.IsLoading)
				{
					this.LoadSpan.IsEditable.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.IsEditable.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.isEditable != value))
					{
						this.LoadSpan.IsEditable.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.isEditable = value;
			}
		}

		/// <summary> The TimeWorked property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.TimeWorked<br/>
		/// </summary>
		public virtual int TimeWorked
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TimeWorked.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.TimeWorked.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TimeWorked.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				return this.timeWorked;
			}
			set
			{
				this.VerifyIsEditable();

				if (this.IsLoading)
				{
					this.LoadSpan.TimeWorked.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.TimeWorked.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.timeWorked != value))
					{
						this.LoadSpan.TimeWorked.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.timeWorked = value;
			}
		}

		/// <summary> The Owner property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.Owner<br/>
		/// </summary>
		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Owner.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Owner.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				// If Fill left no owner, a placeholder SupportRepresentative is created. Its span
				// is merged into this entity's Owner sub-span, it is then given that sub-span and
				// made read-only, so this getter never returns null.
				if (this.owner == null)
				{
					this.owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(this.LoadSpan.Owner);
					this.owner.SetReadOnly();
				}
				return this.owner;
			}
			set
			{
				this.VerifyIsEditable();

				if (this.IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					// Compares the new owner with the current one using !=. Assigning the same
					// object after a load leaves the state unchanged.
					if ((this.LoadSpan.Owner.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.owner != value))
					{
						this.LoadSpan.Owner.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.owner = value;
				// Assigning null stores null, and the next read of the getter substitutes a
				// read-only placeholder.
				if (this.owner != null)
				{
					// Merging and rebinding happen only when the assigned entity does not already
					// use this entity's Owner sub-span. Afterwards both entities share one span
					// object, so load state recorded through either is seen by both.
					if (this.owner.LoadSpan != this.LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					// The assigned owner is made read-only whether or not its span was rebound.
					this.owner.SetReadOnly();
				}
			}
		}

		/// <summary> The OwnerGroupIdentifier property of the Entity RepWorkHistory<br/>
		/// Table field: RepWorkHistory.OwnerGroupIdentifier<br/>
		/// </summary>
		public virtual Group OwnerGroupIdentifier
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OwnerGroupIdentifier.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OwnerGroupIdentifier.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.OwnerGroupIdentifier.Load = true;
					}
					Fenvolia.cSupport.Services.RepWorkHistoryService.Fill((RepWorkHistory)this);
				}
				// Same placeholder rule as Owner: a missing group becomes a new read-only Group
				// that shares this entity's OwnerGroupIdentifier sub-span.
				if (this.ownerGroupIdentifier == null)
				{
					this.ownerGroupIdentifier = new Group();
					this.LoadSpan.OwnerGroupIdentifier.Merge(this.ownerGroupIdentifier.LoadSpan);
					this.ownerGroupIdentifier.SetLoadSpan(this.LoadSpan.OwnerGroupIdentifier);
					this.ownerGroupIdentifier.SetReadOnly();
				}
				return this.ownerGroupIdentifier;
			}
			set
			{
				this.VerifyIsEditable();

				if (this.IsLoading)
				{
					this.LoadSpan.OwnerGroupIdentifier.SetState(LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					if ((this.LoadSpan.OwnerGroupIdentifier.State == LoadSpans.LoadSpanState.NotLoaded) ||
						(this.ownerGroupIdentifier != value))
					{
						this.LoadSpan.OwnerGroupIdentifier.SetState(LoadSpans.LoadSpanState.Dirty);
					}
				}
				this.ownerGroupIdentifier = value;
				// Same rebinding as Owner: merge and share the sub-span only when it differs, then
				// force the group read-only.
				if (this.ownerGroupIdentifier != null)
				{
					if (this.ownerGroupIdentifier.LoadSpan != this.LoadSpan.OwnerGroupIdentifier)
					{
						this.LoadSpan.OwnerGroupIdentifier.Merge(this.ownerGroupIdentifier.LoadSpan);
						this.ownerGroupIdentifier.SetLoadSpan(this.LoadSpan.OwnerGroupIdentifier);
					}
					this.ownerGroupIdentifier.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Sets the LoadSpan for this entity.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.RepWorkHistoryLoadSpan loadSpan)
		{
			// Rejects null with ArgumentNullException. The given span is stored as-is, which is
			// how the parent setters make a related entity share the parent's sub-span.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Sets this entity instance to read-only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Read-only mode passes on only to related entities that are already set. Unset ones
			// are not created here; the getters create them later as read-only placeholders.
			base.SetReadOnly();
			if (this.owner != null) this.owner.SetReadOnly();
			if (this.ownerGroupIdentifier != null) this.ownerGroupIdentifier.SetReadOnly();
		}
	}
}
