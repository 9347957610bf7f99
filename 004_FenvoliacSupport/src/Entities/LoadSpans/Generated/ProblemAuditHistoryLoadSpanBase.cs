/*
 * Records which fields of a problem audit history entry should be fetched: three scalar
 * LoadSpanProperty flags and a nested SupportRepresentativeLoadSpan for the owner. Members are
 * created lazily and owned by this span. Copying, merging, LoadAllProperties and the two summary
 * properties all cover the same four members.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   [Serializable]
    public abstract class ProblemAuditHistoryLoadSpanBase : LoadSpanBase
    {
       #region Constructor

      /// <summary>
      /// Starts empty via this(false, null), then copies the span's own Load and the three scalar
      /// flags.
      /// </summary>
      protected ProblemAuditHistoryLoadSpanBase(ProblemAuditHistoryLoadSpanBase loadSpan)
         : this(false, null)
      {
         Load = loadSpan.Load;
         CreatedDate.Load = loadSpan.CreatedDate.Load;
         Entry.Load = loadSpan.Entry.Load;
         ProblemNumber.Load = loadSpan.ProblemNumber.Load;
         // The owner span is cloned only if its Load is true. Otherwise its inner flags are
         // dropped, and the getter later creates a fresh, unloaded owner span.
         if (loadSpan.Owner.Load)
         {
            // A related load span with Load set to true took priority
            owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
         }
      }

      protected ProblemAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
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

      private LoadSpanProperty entry;
      public LoadSpanProperty Entry
      {
         get
         {
            if (this.entry == null)
            {
               this.entry = new LoadSpanProperty(this);
            }
            return this.entry;
         }
      }

      private LoadSpanProperty problemNumber;
      public LoadSpanProperty ProblemNumber
      {
         get
         {
            if (this.problemNumber == null)
            {
               this.problemNumber = new LoadSpanProperty(this);
            }
            return this.problemNumber;
         }
      }

      private SupportRepresentativeLoadSpan owner;
      public SupportRepresentativeLoadSpan Owner
      {
         get
         {
            if (this.owner == null)
            {
               // Created with loadAllProperties false and this span as instantiating span.
               this.owner = new SupportRepresentativeLoadSpan(false, this);
            }
            return this.owner;
         }
      }
      #endregion
      #region Internal

      /// <summary>
      /// True if any scalar flag or Owner.Load is set. With CreatedDate.Load true, the check stops
      /// there and creates nothing further.
      /// </summary>
      internal virtual bool LoadProperties
      {
         get
         {
            return
               CreatedDate.Load ||
               Entry.Load ||
               ProblemNumber.Load ||
               Owner.Load;
         }
      }

      /// <summary>
      /// Dirty when any member's State equals LoadSpanState.Dirty. For the owner only its own State
      /// is checked.
      /// </summary>
      internal bool IsBaseDirty
       {
          get
          {
            return
               CreatedDate.State.Equals(LoadSpanState.Dirty) ||
               Entry.State.Equals(LoadSpanState.Dirty) ||
               ProblemNumber.State.Equals(LoadSpanState.Dirty) ||
               Owner.State.Equals(LoadSpanState.Dirty);
             }
       }

      internal virtual void Merge(ProblemAuditHistoryLoadSpan loadSpan)
      {
         // Scalar flags are ORed, so a merge can only add requested fields, never remove them.
         CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
         Entry.Load = Entry.Load || loadSpan.Entry.Load;
         ProblemNumber.Load = ProblemNumber.Load || loadSpan.ProblemNumber.Load;
         // The owner is merged only when the other span wants it loaded. States are then passed on
         // for all four members.
         if (loadSpan.Owner.Load)
         {
            this.Owner.Merge(loadSpan.Owner);
         }

         CreatedDate.SetState(loadSpan.CreatedDate.State);
         Entry.SetState(loadSpan.Entry.State);
         ProblemNumber.SetState(loadSpan.ProblemNumber.State);
         Owner.SetState(loadSpan.Owner.State);
      }
      #endregion

      /// <summary>
      /// Turns on the three scalar flags and the owner's own Load. It does not set the owner's
      /// inner flags.
      /// </summary>
      public override void LoadAllProperties()
      {
         CreatedDate.Load = true;
         Entry.Load = true;
         ProblemNumber.Load = true;
         Owner.Load = true;
      }
   }
}
