/*
 * Holds a status timeline event's creation date and its links to an incident, problem, change and
 * three status entities, and reads them on demand through StatusTimelineEventService.Fill. Each
 * property checks a shared load span that records, per member, whether it should be loaded and
 * whether it is NotLoaded, Loaded or Dirty. Getters start a fill for a persisted entity whose
 * member is still NotLoaded. Setters mark a member Loaded during a fill, or Dirty on an edit.
 * Related entities are bound to this entity's child spans and made read-only, and SetReadOnly
 * passes read-only mode down to each related entity held.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	///<summary>
	///	The generated base class for the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent"/> entity type.
	///</summary>
	public abstract class StatusTimelineEventBase : EntityBase
	{
		#region Class Members
		/// <summary>
		/// Stays DateTime.MinValue until a fill or the setter assigns it, so a new entity reports
		/// MinValue rather than a real creation time.
		/// </summary>
		protected System.DateTime createdDate = System.DateTime.MinValue;
		/// <summary>
		/// The six related-entity fields stay null until a setter assigns them or the matching
		/// getter puts an empty read-only placeholder in place.
		/// </summary>
		protected Fenvolia.cSupport.Entities.Incident incident;
		protected Fenvolia.cSupport.Entities.Problem problem;
		protected Fenvolia.cSupport.Entities.Change change;
		protected Fenvolia.cSupport.Entities.IncidentStatus incidentStatus;
		protected Fenvolia.cSupport.Entities.ProblemStatus problemStatus;
		protected Fenvolia.cSupport.Entities.ChangeStatus changeStatus;
		#endregion

		#region Load Span
		/// <summary>
		/// Records per member whether to load it and its state; related entities are pointed at
		/// child spans held inside it.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.StatusTimelineEventLoadSpan loadSpan;

		///<summary>
		/// Initializes a new empty instance of the <see cref="StatusTimelineEventBase"/> class.
		///</summary>
		public StatusTimelineEventBase() : this(0)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="StatusTimelineEventBase"/> class with the specified identifier.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="StatusTimelineEvent"/> object. Defaults to 0.</param>
		public StatusTimelineEventBase(int identifier) : this(identifier, null)
		{
		}

		///<summary>
		/// Initializes a new instance of the <see cref="StatusTimelineEventBase"/> class with the specified identifier and load span.
		///</summary>
		///<param name="identifier">The id for the new, empty <see cref="StatusTimelineEvent"/> object. Defaults to 0.</param>
		///<param name="statusTimelineEventLoadSpan">The child load span to be followed by this instance.</param>
		public StatusTimelineEventBase(int identifier, StatusTimelineEventLoadSpan statusTimelineEventLoadSpan) : base(identifier)
		{
			// A null argument gives a new span built with false; otherwise a new span is built
			// from the one given, so this entity never holds the caller's object here, unlike
			// SetLoadSpan, which stores its argument itself.
			this.loadSpan = statusTimelineEventLoadSpan == null ? new StatusTimelineEventLoadSpan(false) : new StatusTimelineEventLoadSpan(statusTimelineEventLoadSpan);
		}

		///<summary>
		///	Defines the parts of the <see cref="Generated::Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> object that will be loaded.
		///</summary>
		public Fenvolia.cSupport.Entities.LoadSpans.StatusTimelineEventLoadSpan LoadSpan
		{
			get
			{
				// The constructors always set the field and SetLoadSpan rejects null, yet the
				// getter still creates a span built with false if it finds none, so LoadSpan never
				// returns null.
				if (this.loadSpan == null)
				{
					this.loadSpan = new StatusTimelineEventLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		///<summary>
		///	This property maps to the CreatedDate property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				// Lazy loading runs only for a persisted entity outside a fill: while IsLoading
				// the service is writing values in, and a new entity has nothing stored to read.
				// It also requires NotLoaded, so Loaded or Dirty values come back as they stand
				// and an edit is not overwritten.
				if(!IsLoading && !IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					// The Load flag is set on first demand so the fill includes this member;
					// LogLazyLoad runs only when the span had not already asked for it.
					if(!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					// Fill gets this object cast to StatusTimelineEvent; the getter then returns
					// whatever the field holds afterwards, which may still be the MinValue
					// default.
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				return createdDate;
			}
			set
			{
				VerifyIsEditable();
				// oldValue holds the incoming value; the previous one is still in createdDate for
				// the comparison below.
				System.DateTime oldValue = value;
				// During a fill the member is marked Loaded whatever the value. Outside a fill it
				// becomes Dirty when never loaded or when the value differs: with state Loaded and
				// stored date D, assigning D again leaves it Loaded, while assigning any other
				// date marks it Dirty. A Dirty member is never set back to Loaded by this setter.
				if(IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != oldValue)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = oldValue;
			}
		}

		///<summary>
		///	This property maps to the Incident property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual Incident Incident
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Incident.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Incident.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Incident.Load = true;
					}
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				// The getter never returns null: if no Incident is held after the optional fill,
				// an empty one is created and kept.
				if(this.incident == null)
				{
					// The placeholder is written straight to the field rather than through the
					// setter, so the Incident state in the span is not marked Dirty by it.
					this.incident = new Fenvolia.cSupport.Entities.Incident();
					// Merging the placeholder's own span into the Incident child span first keeps
					// what it requested; it then follows the shared child span and is made
					// read-only so it cannot be edited through this entity.
					LoadSpan.Incident.Merge(this.incident.LoadSpan);
					incident.SetLoadSpan(LoadSpan.Incident);
					incident.SetReadOnly();
				}
				return incident;
			}
			set
			{
				VerifyIsEditable();
				// Same Loaded/Dirty rule as CreatedDate, with the comparison done by the !=
				// operator on Incident.
				Incident oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Incident.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Incident.State == LoadSpanState.NotLoaded || incident != oldValue)
				{
					this.LoadSpan.Incident.SetState(LoadSpanState.Dirty);
				}
				this.incident = oldValue;
				// Assigning null clears the link and touches no span.
				if(this.incident != null)
				{
					// Merging and rebinding happen only when the assigned Incident follows a
					// different span object; one already on this child span, such as a placeholder
					// from the getter, is left as is, so a span is never merged into itself.
					if(!ReferenceEquals(this.incident.LoadSpan, this.LoadSpan.Incident))
					{
						LoadSpan.Incident.Merge(this.incident.LoadSpan);
						this.incident.SetLoadSpan(LoadSpan.Incident);
					}
					// Each assigned Incident is made read-only, even one that was editable before
					// it was assigned.
					this.incident.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the Problem property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual Problem Problem
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Problem.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Problem.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Problem.Load = true;
					}
					// Problem, Change and the three status properties repeat the Incident pattern,
					// each with its own field and child span in this entity's load span.
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				if(this.problem == null)
				{
					this.problem = new Fenvolia.cSupport.Entities.Problem();
					LoadSpan.Problem.Merge(this.problem.LoadSpan);
					problem.SetLoadSpan(LoadSpan.Problem);
					problem.SetReadOnly();
				}
				return problem;
			}
			set
			{
				VerifyIsEditable();
				Problem oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Problem.State == LoadSpanState.NotLoaded || problem != oldValue)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Dirty);
				}
				this.problem = oldValue;
				if(this.problem != null)
				{
					if(!ReferenceEquals(this.problem.LoadSpan, this.LoadSpan.Problem))
					{
						LoadSpan.Problem.Merge(this.problem.LoadSpan);
						this.problem.SetLoadSpan(LoadSpan.Problem);
					}
					this.problem.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the Change property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual Change Change
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.Change.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.Change.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Change.Load = true;
					}
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				if(this.change == null)
				{
					this.change = new Fenvolia.cSupport.Entities.Change();
					LoadSpan.Change.Merge(this.change.LoadSpan);
					change.SetLoadSpan(LoadSpan.Change);
					change.SetReadOnly();
				}
				return change;
			}
			set
			{
				VerifyIsEditable();
				Change oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.Change.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Change.State == LoadSpanState.NotLoaded || change != oldValue)
				{
					this.LoadSpan.Change.SetState(LoadSpanState.Dirty);
				}
				this.change = oldValue;
				if(this.change != null)
				{
					if(!ReferenceEquals(this.change.LoadSpan, this.LoadSpan.Change))
					{
						LoadSpan.Change.Merge(this.change.LoadSpan);
						this.change.SetLoadSpan(LoadSpan.Change);
					}
					this.change.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the IncidentStatus property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual IncidentStatus IncidentStatus
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.IncidentStatus.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IncidentStatus.Load)
					{
						LogLazyLoad();
						this.LoadSpan.IncidentStatus.Load = true;
					}
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				if(this.incidentStatus == null)
				{
					this.incidentStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					LoadSpan.IncidentStatus.Merge(this.incidentStatus.LoadSpan);
					incidentStatus.SetLoadSpan(LoadSpan.IncidentStatus);
					incidentStatus.SetReadOnly();
				}
				return incidentStatus;
			}
			set
			{
				VerifyIsEditable();
				IncidentStatus oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.IncidentStatus.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.IncidentStatus.State == LoadSpanState.NotLoaded || incidentStatus != oldValue)
				{
					this.LoadSpan.IncidentStatus.SetState(LoadSpanState.Dirty);
				}
				this.incidentStatus = oldValue;
				if(this.incidentStatus != null)
				{
					if(!ReferenceEquals(this.incidentStatus.LoadSpan, this.LoadSpan.IncidentStatus))
					{
						LoadSpan.IncidentStatus.Merge(this.incidentStatus.LoadSpan);
						this.incidentStatus.SetLoadSpan(LoadSpan.IncidentStatus);
					}
					this.incidentStatus.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the ProblemStatus property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual ProblemStatus ProblemStatus
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.ProblemStatus.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ProblemStatus.Load)
					{
						LogLazyLoad();
						this.LoadSpan.ProblemStatus.Load = true;
					}
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				if(this.problemStatus == null)
				{
					this.problemStatus = new Fenvolia.cSupport.Entities.ProblemStatus();
					LoadSpan.ProblemStatus.Merge(this.problemStatus.LoadSpan);
					problemStatus.SetLoadSpan(LoadSpan.ProblemStatus);
					problemStatus.SetReadOnly();
				}
				return problemStatus;
			}
			set
			{
				VerifyIsEditable();
				ProblemStatus oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.ProblemStatus.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ProblemStatus.State == LoadSpanState.NotLoaded || problemStatus != oldValue)
				{
					this.LoadSpan.ProblemStatus.SetState(LoadSpanState.Dirty);
				}
				this.problemStatus = oldValue;
				if(this.problemStatus != null)
				{
					if(!ReferenceEquals(this.problemStatus.LoadSpan, this.LoadSpan.ProblemStatus))
					{
						LoadSpan.ProblemStatus.Merge(this.problemStatus.LoadSpan);
						this.problemStatus.SetLoadSpan(LoadSpan.ProblemStatus);
					}
					this.problemStatus.SetReadOnly();
				}
			}
		}

		///<summary>
		///	This property maps to the ChangeStatus property on the <see cref="Fenvolia.cSupport.Entities.StatusTimelineEvent">StatusTimelineEvent</see> entity.
		///</summary>
		public virtual ChangeStatus ChangeStatus
		{
			get
			{
				if(!IsLoading && !IsNew && this.LoadSpan.ChangeStatus.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeStatus.Load)
					{
						LogLazyLoad();
						this.LoadSpan.ChangeStatus.Load = true;
					}
					StatusTimelineEventService.Fill(this as StatusTimelineEvent);
				}
				if(this.changeStatus == null)
				{
					this.changeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					LoadSpan.ChangeStatus.Merge(this.changeStatus.LoadSpan);
					changeStatus.SetLoadSpan(LoadSpan.ChangeStatus);
					changeStatus.SetReadOnly();
				}
				return changeStatus;
			}
			set
			{
				VerifyIsEditable();
				ChangeStatus oldValue = value;
				if(IsLoading)
				{
					this.LoadSpan.ChangeStatus.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ChangeStatus.State == LoadSpanState.NotLoaded || changeStatus != oldValue)
				{
					this.LoadSpan.ChangeStatus.SetState(LoadSpanState.Dirty);
				}
				this.changeStatus = oldValue;
				if(this.changeStatus != null)
				{
					if(!ReferenceEquals(this.changeStatus.LoadSpan, this.LoadSpan.ChangeStatus))
					{
						LoadSpan.ChangeStatus.Merge(this.changeStatus.LoadSpan);
						this.changeStatus.SetLoadSpan(LoadSpan.ChangeStatus);
					}
					this.changeStatus.SetReadOnly();
				}
			}
		}
		#endregion

		#region SetLoadSpan
		/// <summary>
		/// Sets the load span for this instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="StatusTimelineEventLoadSpan"/> to follow for this instance.</param>
		internal void SetLoadSpan(StatusTimelineEventLoadSpan loadSpan)
		{
			// Null is rejected with ArgumentNullException before anything changes, so the field
			// keeps its previous span.
			if(loadSpan ==  null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			// The given object is stored as is, so this entity and the caller share one span; the
			// relation setters above call the same-named method on related types to bind them to a
			// child span this way.
			this.loadSpan = loadSpan;
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// Sets this entity to read only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base marks this entity first; each related entity already held is then marked
			// too, and null fields are skipped, so no placeholder is created here.
			base.SetReadOnly();
			if(this.incident != null)
			{
				this.incident.SetReadOnly();
			}
			if(this.problem != null)
			{
				this.problem.SetReadOnly();
			}
			if(this.change != null)
			{
				this.change.SetReadOnly();
			}
			if(this.incidentStatus != null)
			{
				this.incidentStatus.SetReadOnly();
			}
			if(this.problemStatus != null)
			{
				this.problemStatus.SetReadOnly();
			}
			if(this.changeStatus != null)
			{
				this.changeStatus.SetReadOnly();
			}
		}
		#endregion
	}
}
