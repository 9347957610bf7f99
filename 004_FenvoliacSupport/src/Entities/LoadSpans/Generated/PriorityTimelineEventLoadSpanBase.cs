/*
 * Records which fields of a priority timeline event should be fetched: two scalar LoadSpanProperty
 * flags and three nested spans for the related incident, problem and change. Each member is
 * created lazily on first read and owned by this span. The copy constructor, Merge,
 * LoadAllProperties, LoadProperties and IsBaseDirty each walk the same five members, so a member
 * added to the class has to be added to all of them.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   [Serializable]
    public abstract class PriorityTimelineEventLoadSpanBase : LoadSpanBase
    {
       #region Constructor

      /// <summary>
      /// Starts from an empty span via this(false, null) and copies the span's own Load and the two
      /// scalar flags directly.
      /// </summary>
      protected PriorityTimelineEventLoadSpanBase(PriorityTimelineEventLoadSpanBase loadSpan)
         : this(false, null)
      {
         Load = loadSpan.Load;
         CreatedDate.Load = loadSpan.CreatedDate.Load;
         Priority.Load = loadSpan.Priority.Load;
         // Each related span is cloned only when its Load is true. An unloaded one stays null, and
         // its getter later recreates it empty and owned by this copy.
         if (loadSpan.Incident.Load)
         {
            // A related load span with Load set to true took priority
            incident = new IncidentLoadSpan(loadSpan.Incident);
         }
         if (loadSpan.Problem.Load)
         {
            // A related load span with Load set to true took priority
            problem = new ProblemLoadSpan(loadSpan.Problem);
         }
         if (loadSpan.Change.Load)
         {
            // A related load span with Load set to true took priority
            change = new ChangeLoadSpan(loadSpan.Change);
         }
      }

      protected PriorityTimelineEventLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
         : base(loadAllProperties, instantiatingLoadSpan)
      {
      }

      #endregion
      #region Public properties

      private LoadSpanProperty createdDate;
      public LoadSpanProperty CreatedDate
      {
         get
         {
            if (this.createdDate == null)
            {
               this.createdDate = new LoadSpanProperty(this);
            }
            return this.createdDate;
         }
      }

      private LoadSpanProperty priority;
      public LoadSpanProperty Priority
      {
         get
         {
            if (this.priority == null)
            {
               this.priority = new LoadSpanProperty(this);
            }
            return this.priority;
         }
      }

      /// <summary>
      /// Created with loadAllProperties false and this span as instantiating span, so it requests
      /// nothing until its flags are set.
      /// </summary>
      private IncidentLoadSpan incident;
      public IncidentLoadSpan Incident
      {
         get
         {
            if (this.incident == null)
            {
               this.incident = new IncidentLoadSpan(false, this);
            }
            return this.incident;
         }
      }

      private ProblemLoadSpan problem;
      public ProblemLoadSpan Problem
      {
         get
         {
            if (this.problem == null)
            {
               this.problem = new ProblemLoadSpan(false, this);
            }
            return this.problem;
         }
      }

      private ChangeLoadSpan change;
      public ChangeLoadSpan Change
      {
         get
         {
            if (this.change == null)
            {
               this.change = new ChangeLoadSpan(false, this);
            }
            return this.change;
         }
      }
      #endregion
      #region Internal

      /// <summary>
      /// Short-circuits on the first set flag. With CreatedDate.Load true, the three related spans
      /// are neither read nor created by this check.
      /// </summary>
      internal virtual bool LoadProperties
      {
         get
         {
            return
               CreatedDate.Load ||
               Priority.Load ||
               Incident.Load ||
               Problem.Load ||
               Change.Load;
         }
      }

      /// <summary>
      /// Dirty if any of the five members' State equals LoadSpanState.Dirty. For related spans only
      /// their own State is compared.
      /// </summary>
      internal bool IsBaseDirty
       {
          get
          {
            return
               CreatedDate.State.Equals(LoadSpanState.Dirty) ||
               Priority.State.Equals(LoadSpanState.Dirty) ||
               Incident.State.Equals(LoadSpanState.Dirty) ||
               Problem.State.Equals(LoadSpanState.Dirty) ||
               Change.State.Equals(LoadSpanState.Dirty);
             }
       }

      internal virtual void Merge(PriorityTimelineEventLoadSpan loadSpan)
      {
         // OR only widens what is requested; a flag already true stays true whatever the other
         // span holds.
         CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
         Priority.Load = Priority.Load || loadSpan.Priority.Load;
         // Each related span is merged on its own and only when the other span's Load for it is
         // true.
         if (loadSpan.Incident.Load)
         {
            this.Incident.Merge(loadSpan.Incident);
         }
         if (loadSpan.Problem.Load)
         {
            this.Problem.Merge(loadSpan.Problem);
         }
         if (loadSpan.Change.Load)
         {
            this.Change.Merge(loadSpan.Change);
         }

         // States go to SetState for all five members after the flags are settled, even for
         // related spans whose merge was skipped.
         CreatedDate.SetState(loadSpan.CreatedDate.State);
         Priority.SetState(loadSpan.Priority.State);
         Incident.SetState(loadSpan.Incident.State);
         Problem.SetState(loadSpan.Problem.State);
         Change.SetState(loadSpan.Change.State);
      }
      #endregion

      /// <summary>
      /// Sets the Load of both scalars and all three related spans. It does not reach into the
      /// related spans' own column flags.
      /// </summary>
      public override void LoadAllProperties()
      {
         CreatedDate.Load = true;
         Priority.Load = true;
         Incident.Load = true;
         Problem.Load = true;
         Change.Load = true;
      }
   }
}
