/*
 * Holds the stored fields of a priority timeline event and loads them lazily through a per-field
 * load span. The fields are a created date, a priority, and links to an Incident, a Problem and a
 * Change. Getters on a saved entity outside a load call PriorityTimelineEventService.Fill while
 * the field is NotLoaded. Setters check editability, then mark the field Loaded during a load or
 * Dirty on a real change. Each related entity is bound to its own sub-span of this entity's span
 * and kept read-only, and SetReadOnly cascades to all three.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;

	/// <summary>
	/// Getters cast this to PriorityTimelineEvent for Fill, so a concrete instance of another type
	/// makes that cast throw.
	/// </summary>
	public abstract class PriorityTimelineEventBase : EntityBase {
		public PriorityTimelineEventBase() : this(0) {}
		public PriorityTimelineEventBase(int identifier) : this(identifier, null) {}

		/// <summary>
		/// A new entity returns DateTime.MinValue and IncidentPriority.Null from these until they
		/// are set.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;
		protected IncidentPriority priority = IncidentPriority.Null;
		protected Incident incident = null;
		protected Problem problem = null;
		protected Change change = null;
		private Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan loadSpan = null;

		/// <summary>
		/// A supplied span is passed to the span's constructor to build the instance kept here,
		/// whereas SetLoadSpan stores the given instance directly.
		/// </summary>
		public PriorityTimelineEventBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan priorityTimelineEventLoadSpan) : base(identifier) {
			if (priorityTimelineEventLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan(false);
			}
			else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan(priorityTimelineEventLoadSpan);
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		public virtual DateTime CreatedDate {
			get {
				// Fill is attempted on each read while CreatedDate stays NotLoaded, but the lazy
				// load is logged only once, when the Load flag is first set.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.CreatedDate.Load) {
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					Fenvolia.cSupport.Services.PriorityTimelineEventService.Fill((PriorityTimelineEvent)this);
				}
				return this.createdDate;
			}
			set {
				this.VerifyIsEditable();
				DateTime value2 = value;
				// Outside a load, assigning to a never-loaded CreatedDate marks it Dirty even when
				// the value equals DateTime.MinValue. DateTime comparison ignores Kind, so a UTC
				// and a local value with equal ticks count as unchanged.
				if (this.IsLoading) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.createdDate != value2) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.createdDate = value2;
			}
		}
		public virtual IncidentPriority Priority {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Priority.Load) {
						this.LogLazyLoad();
						this.loadSpan.Priority.Load = true;
					}
					Fenvolia.cSupport.Services.PriorityTimelineEventService.Fill((PriorityTimelineEvent)this);
				}
				return this.priority;
			}
			set {
				this.VerifyIsEditable();
				IncidentPriority value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.priority != value2) {
					this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.priority = value2;
			}
		}
		public virtual Incident Incident {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Incident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Incident.Load) {
						this.LogLazyLoad();
						this.LoadSpan.Incident.Load = true;
					}
					Fenvolia.cSupport.Services.PriorityTimelineEventService.Fill((PriorityTimelineEvent)this);
				}
				// When no incident was filled, or null was assigned, this returns a blank
				// read-only Incident bound to this entity's Incident sub-span. Callers therefore
				// never see null here.
				if (this.incident == null) {
					this.incident = new Incident();
					this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
					this.incident.SetLoadSpan(this.LoadSpan.Incident);
					this.incident.SetReadOnly();
				}
				return this.incident;
			}
			set {
				this.VerifyIsEditable();
				// A null assignment is stored. Binding to the sub-span and the read-only flag
				// apply only to a non-null incident.
				Incident value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Incident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Incident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.incident != value2) {
					this.LoadSpan.Incident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.incident = value2;
				if (this.incident != null) {
					// Only an incident not already on this sub-span has its span merged in and
					// then replaced, so setting the same object twice does not merge again.
					if (this.incident.LoadSpan != this.LoadSpan.Incident) {
						this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
						this.incident.SetLoadSpan(this.LoadSpan.Incident);
					}
					this.incident.SetReadOnly();
				}
			}
		}
		public virtual Problem Problem {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Problem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Problem.Load) {
						this.LogLazyLoad();
						this.LoadSpan.Problem.Load = true;
					}
					Fenvolia.cSupport.Services.PriorityTimelineEventService.Fill((PriorityTimelineEvent)this);
				}
				// Same placeholder rule as Incident, using the Problem sub-span.
				if (this.problem == null) {
					this.problem = new Problem();
					this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
					this.problem.SetLoadSpan(this.LoadSpan.Problem);
					this.problem.SetReadOnly();
				}
				return this.problem;
			}
			set {
				this.VerifyIsEditable();
				Problem value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Problem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Problem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.problem != value2) {
					this.LoadSpan.Problem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.problem = value2;
				if (this.problem != null) {
					if (this.problem.LoadSpan != this.LoadSpan.Problem) {
						this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
						this.problem.SetLoadSpan(this.LoadSpan.Problem);
					}
					this.problem.SetReadOnly();
				}
			}
		}
		public virtual Change Change {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Change.Load) {
						this.LogLazyLoad();
						this.LoadSpan.Change.Load = true;
					}
					Fenvolia.cSupport.Services.PriorityTimelineEventService.Fill((PriorityTimelineEvent)this);
				}
				// Same placeholder rule, using the Change sub-span.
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
				Change value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.change != value2) {
					this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.change = value2;
				if (this.change != null) {
					if (this.change.LoadSpan != this.LoadSpan.Change) {
						this.LoadSpan.Change.Merge(this.change.LoadSpan);
						this.change.SetLoadSpan(this.LoadSpan.Change);
					}
					this.change.SetReadOnly();
				}
			}
		}

        /// <summary>
        /// Stores the given span instance rather than building a new one; null throws
        /// ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.PriorityTimelineEventLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Cascades read-only to each related entity that is non-null. Placeholders created later
		/// by the getters set themselves read-only.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if (this.incident != null) {
				this.incident.SetReadOnly();
			}

			if (this.problem != null) {
				this.problem.SetReadOnly();
			}

			if (this.change != null) {
				this.change.SetReadOnly();
			}
		}
	}
}
