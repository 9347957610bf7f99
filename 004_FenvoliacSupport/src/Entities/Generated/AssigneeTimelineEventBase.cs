/*
 * Generated base for a timeline event recording an assignee and a created date against an
 * incident, problem or change. A getter on a saved event that is not loading calls
 * AssigneeTimelineEventService.Fill while its load span entry is Initial. Reference getters then
 * store a newly constructed placeholder in place of null. Setters mark entries Loaded during
 * loading and Dirty otherwise, and attached entities take over this event's load span entries.
 * AssigneeTimelineEvent relies on these non-null getters to test IsNew on Incident, Change,
 * Problem and Assignee.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
   using System;
   using Fenvolia.cSupport.Entities.LoadSpans;
   using Fenvolia.cSupport.Services;
   
   public abstract class AssigneeTimelineEventBase : EntityBase
   {
      public AssigneeTimelineEventBase()
         : this(0)
      {
      }

      public AssigneeTimelineEventBase(int identifier)
         : this(identifier, null)
      {
      }

      /// <summary>
      /// The three work-item fields are independent. The derived WorkItem getter picks incident,
      /// then change, then problem, taking the first whose IsNew is false.
      /// </summary>
      protected Incident incident;
      protected SupportRepresentative assignee;
      protected Problem problem;
      protected Change change;
      /// <summary>
      /// A new event reads back DateTime.MinValue from CreatedDate, since Fill is skipped while
      /// IsNew is true; the derived GetEntry would then convert that value.
      /// </summary>
      protected DateTime createdDate = DateTime.MinValue;

      private AssigneeTimelineEventLoadSpan loadSpan;

      public AssigneeTimelineEventBase(int identifier, AssigneeTimelineEventLoadSpan assigneeTimelineEventLoadSpan)
         : base(identifier)
      {
         // A null argument, as passed by both shorter constructors, gets a fresh load span;
         // otherwise a separate instance is built from the given one.
         if (assigneeTimelineEventLoadSpan == null)
         {
            this.loadSpan = new AssigneeTimelineEventLoadSpan(false);
         }
         else
         {
            this.loadSpan = new AssigneeTimelineEventLoadSpan(assigneeTimelineEventLoadSpan);
         }
      }
      
      public AssigneeTimelineEventLoadSpan LoadSpan
      {
			get
			{
				if (this.loadSpan == null)
				{
				   this.loadSpan = new AssigneeTimelineEventLoadSpan(false);
				}
				return this.loadSpan;
			}
      }

      public virtual DateTime CreatedDate
      {
         get
         {
            // Fill is given the whole event cast to AssigneeTimelineEvent, so the runtime type
            // must derive from it or the cast throws. LogLazyLoad is called, and the Load flag
            // set, only when the flag was not already raised.
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.CreatedDate.Load)
               {
                  this.LogLazyLoad();
                  this.loadSpan.CreatedDate.Load = true;
               }
               AssigneeTimelineEventService.Fill((AssigneeTimelineEvent)this);
            }

            return this.createdDate;
         }
         set
         {
            this.VerifyIsEditable();

            DateTime newValue = value;

            // During loading the entry becomes Loaded. Otherwise it becomes Dirty if still Initial
            // or if the date differs, so writing the same date to a loaded event leaves it Loaded,
            // while writing it before the first read marks it Dirty.
            if (this.IsLoading)
            {
               this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.CreatedDate.State == LoadSpanState.Initial) ||
               (this.createdDate != newValue)
            )
            {
               this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
            }

            this.createdDate = newValue;
         }
      }

      public virtual Incident Incident
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.Incident.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.Incident.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.Incident.Load = true;
               }
               AssigneeTimelineEventService.Fill((AssigneeTimelineEvent)this);
            }

            // Fill may leave the incident null, so a new Incident is stored instead, and the
            // derived WorkItem getter can read its IsNew without a null check.
            if (this.incident == null)
            {
               this.incident = new Incident();

               // The placeholder's own load span is merged into this event's Incident entry first,
               // and only then is that entry handed to the placeholder.
               this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
               this.incident.SetLoadSpan(this.LoadSpan.Incident);

               this.incident.SetReadOnly();
            }

            return this.incident;
         }
         set
         {
            this.VerifyIsEditable();

            Incident newValue = value;

            // Null may be assigned and counts as a change unless loading; the next get replaces it
            // with a placeholder.
            if (this.IsLoading)
            {
               this.LoadSpan.Incident.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.Incident.State == LoadSpanState.Initial) ||
               (this.incident != newValue)
            )
            {
               this.LoadSpan.Incident.SetState(LoadSpanState.Dirty);
            }

            this.incident = newValue;

             if (this.incident != null)
             {
                 // The merge is skipped when the incident's LoadSpan is already this event's
                 // entry. An Incident newly built by the derived WorkItem setter has its own load
                 // span, so it goes through the merge.
                 if (!object.ReferenceEquals(this.incident.LoadSpan, this.LoadSpan.Incident))
                 {
                  this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
                  this.incident.SetLoadSpan(this.LoadSpan.Incident);
                 }

                 this.incident.SetReadOnly();
             }
         }
      }

      /// <summary>
      /// Follows the Incident pattern. The derived Title shows Unassigned when the returned
      /// representative, possibly a placeholder, reports IsNew.
      /// </summary>
      public virtual SupportRepresentative Assignee
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.Assignee.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.Assignee.Load = true;
               }
               AssigneeTimelineEventService.Fill((AssigneeTimelineEvent)this);
            }

            if (this.assignee == null)
            {
               this.assignee = new SupportRepresentative();

               this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
               this.assignee.SetLoadSpan(this.LoadSpan.Assignee);

               this.assignee.SetReadOnly();
            }

            return this.assignee;
         }
         set
         {
            this.VerifyIsEditable();

            SupportRepresentative newValue = value;

            if (this.IsLoading)
            {
               this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.Assignee.State == LoadSpanState.Initial) ||
               (this.assignee != newValue)
            )
            {
               this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
            }

            this.assignee = newValue;

             if (this.assignee != null)
             {
                 if (!object.ReferenceEquals(this.assignee.LoadSpan, this.LoadSpan.Assignee))
                 {
                  this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
                  this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
                 }

                 this.assignee.SetReadOnly();
             }
         }
      }

      /// <summary>
      /// Problem, like Change below, repeats the Incident pattern with its own load span entry and
      /// a placeholder in place of null.
      /// </summary>
      public virtual Problem Problem
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.Problem.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.Problem.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.Problem.Load = true;
               }
               AssigneeTimelineEventService.Fill((AssigneeTimelineEvent)this);
            }

            if (this.problem == null)
            {
               this.problem = new Problem();

               this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
               this.problem.SetLoadSpan(this.LoadSpan.Problem);

               this.problem.SetReadOnly();
            }

            return this.problem;
         }
         set
         {
            this.VerifyIsEditable();

            Problem newValue = value;

            if (this.IsLoading)
            {
               this.LoadSpan.Problem.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.Problem.State == LoadSpanState.Initial) ||
               (this.problem != newValue)
            )
            {
               this.LoadSpan.Problem.SetState(LoadSpanState.Dirty);
            }

            this.problem = newValue;

             if (this.problem != null)
             {
                 if (!object.ReferenceEquals(this.problem.LoadSpan, this.LoadSpan.Problem))
                 {
                  this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
                  this.problem.SetLoadSpan(this.LoadSpan.Problem);
                 }

                 this.problem.SetReadOnly();
             }
         }
      }

      public virtual Change Change
      {
         get
         {
            if (!this.IsLoading && !this.IsNew && this.LoadSpan.Change.State == LoadSpanState.Initial)
            {
               if (!this.LoadSpan.Change.Load)
               {
                  this.LogLazyLoad();
                  this.LoadSpan.Change.Load = true;
               }
               AssigneeTimelineEventService.Fill((AssigneeTimelineEvent)this);
            }

            if (this.change == null)
            {
               this.change = new Change();

               this.LoadSpan.Change.Merge(this.change.LoadSpan);
               this.change.SetLoadSpan(this.LoadSpan.Change);

               this.change.SetReadOnly();
            }

            return this.change;
         }
         set
         {
            this.VerifyIsEditable();

            Change newValue = value;

            if (this.IsLoading)
            {
               this.LoadSpan.Change.SetState(LoadSpanState.Loaded);
            }
            else if (
               (this.LoadSpan.Change.State == LoadSpanState.Initial) ||
               (this.change != newValue)
            )
            {
               this.LoadSpan.Change.SetState(LoadSpanState.Dirty);
            }

            this.change = newValue;

             if (this.change != null)
             {
                 if (!object.ReferenceEquals(this.change.LoadSpan, this.LoadSpan.Change))
                 {
                  this.LoadSpan.Change.Merge(this.change.LoadSpan);
                  this.change.SetLoadSpan(this.LoadSpan.Change);
                 }

                 this.change.SetReadOnly();
             }
         }
      }

      /// <summary>
      /// Stores the given instance itself, so the caller and this event share it, unlike the
      /// constructor's separate instance; null throws ArgumentNullException.
      /// </summary>
      internal void SetLoadSpan(AssigneeTimelineEventLoadSpan loadSpan)
      {
         if (loadSpan == null)
         {
            throw new ArgumentNullException("loadSpan");
         }

         this.loadSpan = loadSpan;
      }

      /// <summary>
      /// Only related entities that are already non-null have SetReadOnly called; null fields are
      /// not given placeholders here.
      /// </summary>
      internal override void SetReadOnly()
      {
         base.SetReadOnly();
         if (this.incident != null)
         {
            this.incident.SetReadOnly();
         }
         if (this.assignee != null)
         {
            this.assignee.SetReadOnly();
         }
         if (this.problem != null)
         {
            this.problem.SetReadOnly();
         }
         if (this.change != null)
         {
            this.change.SetReadOnly();
         }
      }
   }
}
