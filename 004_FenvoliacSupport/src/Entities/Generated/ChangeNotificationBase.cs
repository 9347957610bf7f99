/*
 * Holds the stored fields of a change notification and tracks each field's load state through a
 * ChangeNotificationLoadSpan. Every getter of an existing entity that is not mid-load checks its
 * field's state. If the field is NotLoaded, the getter flags it for loading and calls
 * ChangeNotificationService.Fill on the whole entity before returning the backing value. Every
 * setter first checks that the entity is editable. It then marks the field Loaded while loading,
 * or Dirty when the old value was unknown or differs. The Change and representative properties
 * also merge each child's span into the matching sub-span of this entity's span, so parent and
 * child share one state object, and they make the child read-only.
 */
using System;


namespace Fenvolia.cSupport.Entities.Generated {
	public abstract class ChangeNotificationBase : EntityBase {
		protected DateTime dateCreated = DateTime.MinValue;
		protected string message = String.Empty;
		protected string changeNumber = String.Empty;
		protected ChangeNotificationEvent changeEvent = default(ChangeNotificationEvent);
		protected Change change;
		protected SupportRepresentative assignee;
		protected SupportRepresentative oldAssignee;
		protected SupportRepresentative author;
		protected SupportRepresentative initiatingSupportRep;
		/// <summary>
		/// Per-field load flags and states; the LoadSpan getter recreates it if it is ever null.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan loadSpan;

		public ChangeNotificationBase()
			: this(0) {
		}
		public ChangeNotificationBase(int identifier)
			: this(identifier, null) {
		}
		/// <summary>
		/// A null span yields a default span with loading off; otherwise a new span instance is
		/// built from the argument instead of holding the caller's reference.
		/// </summary>
		public ChangeNotificationBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan changeNotificationLoadSpan)
			: base(identifier) {
			if (changeNotificationLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan(false);
			}
			else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan(changeNotificationLoadSpan);
			}
		}

		public Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		public virtual DateTime DateCreated {
			get {
				// Lazy loading runs only for a persisted entity outside a load. A new entity, or
				// one being filled, just returns the current value, e.g. DateTime.MinValue for an
				// unset DateCreated.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DateCreated.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					// Setting Load tells Fill to include this field; the lazy-load log entry is
					// written only when the flag was not already set.
					if (this.LoadSpan.DateCreated.Load == false) {
						this.LogLazyLoad();
						this.loadSpan.DateCreated.Load = true;
					}
					// Fill receives the whole entity, so the cast requires this instance to be a
					// ChangeNotification.
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				return this.dateCreated;
			}
			set {
				// Runs before any state change, so a read-only entity rejects the write without
				// altering its span.
				this.VerifyIsEditable();
				DateTime tempValue = value;
				// Values written by the loader count as Loaded, not as edits.
				if (this.IsLoading) {
					this.LoadSpan.DateCreated.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.DateCreated.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.dateCreated != tempValue)) {
					// A field never loaded is marked Dirty on any write because its stored value
					// is unknown; a loaded field becomes Dirty only when the new value differs, so
					// rewriting the same date leaves its state unchanged.
					this.LoadSpan.DateCreated.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.dateCreated = tempValue;
			}
		}

		public virtual string Message {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.Message.Load == false) {
						this.LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				return this.message;
			}
			set {
				this.VerifyIsEditable();
				// Null becomes an empty string and other text is trimmed before comparing, so
				// writing " abc " over a loaded "abc" does not mark the field Dirty.
				string tempValue = (value == null)
								? String.Empty
								: value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.Message.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.message != tempValue)) {
					this.LoadSpan.Message.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.message = tempValue;
			}
		}

		public virtual string ChangeNumber {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.ChangeNumber.Load == false) {
						this.LogLazyLoad();
						this.loadSpan.ChangeNumber.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				return this.changeNumber;
			}
			set {
				this.VerifyIsEditable();
				// Same null-to-empty and trimming rule as Message, applied before the change
				// check.
				string tempValue = (value == null)
								? String.Empty
								: value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.ChangeNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.changeNumber != tempValue)) {
					this.LoadSpan.ChangeNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.changeNumber = tempValue;
			}
		}

		public virtual ChangeNotificationEvent ChangeEvent {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.ChangeEvent.Load == false) {
						this.LogLazyLoad();
						this.loadSpan.ChangeEvent.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				return this.changeEvent;
			}
			set {
				this.VerifyIsEditable();
				// The event value is compared directly with the stored one to decide whether it
				// becomes Dirty.
				ChangeNotificationEvent tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ChangeEvent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ChangeEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.changeEvent != tempValue)) {
					this.LoadSpan.ChangeEvent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.changeEvent = tempValue;
			}
		}

		public virtual Change Change {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.Change.Load == false) {
						this.LogLazyLoad();
						this.LoadSpan.Change.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				// After any load, a missing Change is replaced by an empty placeholder. Its span
				// is merged into this entity's Change sub-span, the placeholder is pointed at that
				// sub-span, and it is locked, so reads never return null and the placeholder
				// cannot be edited.
				if (this.change == null) {
					this.change = new Change();
					this.LoadSpan.Change.Merge(this.change.LoadSpan);
					this.change.SetLoadSpan(this.LoadSpan.Change);
					this.change.SetReadOnly();
				}
				return this.change;
			}
			set {
				this.VerifyIsEditable();
				Change tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.change != tempValue)) {
					this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Move the instance's LoadSpan to the class instance.
				this.change = tempValue;
				// A null value is stored as given; the next read replaces it with a placeholder.
				if (this.change != null) {
					// Merging happens only when the child does not already share the sub-span,
					// e.g. reassigning the object the getter returned skips the merge.
					if (this.change.LoadSpan != this.LoadSpan.Change) {
						this.LoadSpan.Change.Merge(this.change.LoadSpan);
						this.change.SetLoadSpan(this.LoadSpan.Change);
					}
					// The assigned Change is made read-only even if it was editable before
					// assignment.
					this.change.SetReadOnly();
				}
			}
		}
		public virtual SupportRepresentative Assignee {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.Assignee.Load == false) {
						this.LogLazyLoad();
						this.LoadSpan.Assignee.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				// Same placeholder rule as Change: an empty read-only SupportRepresentative bound
				// to the Assignee sub-span.
				if (this.assignee == null) {
					this.assignee = new SupportRepresentative();
					this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
					this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					this.assignee.SetReadOnly();
				}
				return this.assignee;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.Assignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Assignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.assignee != tempValue)) {
					this.LoadSpan.Assignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Move the instance's LoadSpan to the class instance.
				this.assignee = tempValue;
				// As with Change, a non-null assignee is linked to the Assignee sub-span once and
				// then locked.
				if (this.assignee != null) {
					if (this.assignee.LoadSpan != this.LoadSpan.Assignee) {
						this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}
					this.assignee.SetReadOnly();
				}
			}
		}
		public virtual SupportRepresentative OldAssignee {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OldAssignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.OldAssignee.Load == false) {
						this.LogLazyLoad();
						this.LoadSpan.OldAssignee.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				// Placeholder creation mirrors Assignee, bound to the OldAssignee sub-span.
				if (this.oldAssignee == null) {
					this.oldAssignee = new SupportRepresentative();
					this.LoadSpan.OldAssignee.Merge(this.oldAssignee.LoadSpan);
					this.oldAssignee.SetLoadSpan(this.LoadSpan.OldAssignee);
					this.oldAssignee.SetReadOnly();
				}
				return this.oldAssignee;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.OldAssignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.OldAssignee.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.oldAssignee != tempValue)) {
					this.LoadSpan.OldAssignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Move the instance's LoadSpan to the class instance.
				this.oldAssignee = tempValue;
				// The previous assignee is linked to its own sub-span, separate from Assignee's,
				// and then locked.
				if (this.oldAssignee != null) {
					if (this.oldAssignee.LoadSpan != this.LoadSpan.OldAssignee) {
						this.LoadSpan.OldAssignee.Merge(this.oldAssignee.LoadSpan);
						this.oldAssignee.SetLoadSpan(this.LoadSpan.OldAssignee);
					}
					this.oldAssignee.SetReadOnly();
				}
			}
		}
		public virtual SupportRepresentative Author {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.Author.Load == false) {
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				// Placeholder creation mirrors Assignee, bound to the Author sub-span.
				if (this.author == null) {
					this.author = new SupportRepresentative();
					this.LoadSpan.Author.Merge(this.author.LoadSpan);
					this.author.SetLoadSpan(this.LoadSpan.Author);
					this.author.SetReadOnly();
				}
				return this.author;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.Author.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Author.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.author != tempValue)) {
					this.LoadSpan.Author.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Move the instance's LoadSpan to the class instance.
				this.author = tempValue;
				// Links the author to the Author sub-span when needed and locks it.
				if (this.author != null) {
					if (this.author.LoadSpan != this.LoadSpan.Author) {
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
					this.author.SetReadOnly();
				}
			}
		}
		public virtual SupportRepresentative InitiatingSupportRep {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.InitiatingSupportRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (this.LoadSpan.InitiatingSupportRep.Load == false) {
						this.LogLazyLoad();
						this.LoadSpan.InitiatingSupportRep.Load = true;
					}
					Fenvolia.cSupport.Services.ChangeNotificationService.Fill((ChangeNotification)this);
				}
				// Placeholder creation mirrors Assignee, bound to the InitiatingSupportRep
				// sub-span.
				if (this.initiatingSupportRep == null) {
					this.initiatingSupportRep = new SupportRepresentative();
					this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
					this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
					this.initiatingSupportRep.SetReadOnly();
				}
				return this.initiatingSupportRep;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative tempValue = value;
				if (this.IsLoading) {
					this.LoadSpan.InitiatingSupportRep.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.InitiatingSupportRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.initiatingSupportRep != tempValue)) {
					this.LoadSpan.InitiatingSupportRep.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Move the instance's LoadSpan to the class instance.
				this.initiatingSupportRep = tempValue;
				// Links the initiating representative to its sub-span when needed and locks it.
				if (this.initiatingSupportRep != null) {
					if (this.initiatingSupportRep.LoadSpan != this.LoadSpan.InitiatingSupportRep) {
						this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
						this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
					}
					this.initiatingSupportRep.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Unlike the constructor, this stores the given span reference itself. That lets a parent
		/// entity bind this instance to one of its own sub-spans. A null argument throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Locks this entity first, then each related object already present. Null fields are
		/// skipped; placeholders created later by the getters lock themselves.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
			if (this.change != null) {
				this.change.SetReadOnly();
			}
			if (this.assignee != null) {
				this.assignee.SetReadOnly();
			}
			if (this.oldAssignee != null) {
				this.oldAssignee.SetReadOnly();
			}
			if (this.author != null) {
				this.author.SetReadOnly();
			}
			if (this.initiatingSupportRep != null) {
				this.initiatingSupportRep.SetReadOnly();
			}
		}
	}
}
