/*
 * Records which settings of the problem configuration should be fetched. Each of 13 scalar
 * settings is a LoadSpanProperty flag, and each of four related records is a nested span: the
 * default assignee, the default urgency/impact mapping, the default problem status and the
 * incident closure status. Every member is created lazily by its getter and owned by this span.
 * The copy constructor clones flags, Merge ORs in another span's flags and then applies its
 * states, and LoadAllProperties switches all 17 members on. LoadProperties and IsBaseDirty
 * summarise the same 17 members, so any new member must be added to each of these five places.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
   /// <summary>
   /// Abstract base. The copy constructor accepts any span of this type, but Merge needs the
   /// concrete ProblemConfigurationLoadSpan.
   /// </summary>
   [Serializable]
    public abstract class ProblemConfigurationLoadSpanBase : LoadSpanBase
    {
       #region Constructor

      /// <summary>
      /// Chaining to this(false, null) gives a span with all flags off and no instantiating span.
      /// The flags are then copied from loadSpan, and reading them runs the source's lazy getters.
      /// </summary>
      protected ProblemConfigurationLoadSpanBase(ProblemConfigurationLoadSpanBase loadSpan)
         : this(false, null)
      {
         // The span's own Load is copied here, though Merge leaves it unchanged.
         Load = loadSpan.Load;
         // The 13 scalar flags are copied one to one, so the copy requests exactly the settings
         // the source does.
         CloseIncidentOnProblemClose.Load = loadSpan.CloseIncidentOnProblemClose.Load;
         UseCustomFields.Load = loadSpan.UseCustomFields.Load;
         CustomFieldsTabName.Load = loadSpan.CustomFieldsTabName.Load;
         SetAssigneeAsAuthor.Load = loadSpan.SetAssigneeAsAuthor.Load;
         DisplayAssetsTab.Load = loadSpan.DisplayAssetsTab.Load;
         DisplayScansTab.Load = loadSpan.DisplayScansTab.Load;
         DisplayConfigurationItemsTab.Load = loadSpan.DisplayConfigurationItemsTab.Load;
         NotifyOnCreate.Load = loadSpan.NotifyOnCreate.Load;
         NotifyOnWorkHistoryAdd.Load = loadSpan.NotifyOnWorkHistoryAdd.Load;
         NotifyOnReassignment.Load = loadSpan.NotifyOnReassignment.Load;
         NotifyOnWorkaroundFound.Load = loadSpan.NotifyOnWorkaroundFound.Load;
         NotifyOnClosed.Load = loadSpan.NotifyOnClosed.Load;
         NotifyOnPublishedToEud.Load = loadSpan.NotifyOnPublishedToEud.Load;
         // Each of the four related spans is cloned only when its Load is true, so its inner
         // column flags travel with it. An unloaded one stays null, and the getter later makes a
         // fresh, empty span owned by this copy.
         if (loadSpan.DefaultAssignee.Load)
         {
            // A related load span with Load set to true took priority
            defaultAssignee = new SupportRepresentativeLoadSpan(loadSpan.DefaultAssignee);
         }
         if (loadSpan.DefaultMapping.Load)
         {
            // A related load span with Load set to true took priority
            defaultMapping = new UrgencyImpactMappingLoadSpan(loadSpan.DefaultMapping);
         }
         // DefaultStatus is a ProblemStatusLoadSpan, while IncidentClosureStatus below is an
         // IncidentStatusLoadSpan. The two are separate types and are not interchangeable.
         if (loadSpan.DefaultStatus.Load)
         {
            // A related load span with Load set to true took priority
            defaultStatus = new ProblemStatusLoadSpan(loadSpan.DefaultStatus);
         }
         if (loadSpan.IncidentClosureStatus.Load)
         {
            // A related load span with Load set to true took priority
            incidentClosureStatus = new IncidentStatusLoadSpan(loadSpan.IncidentClosureStatus);
         }
      }

      protected ProblemConfigurationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
         : base(loadAllProperties, instantiatingLoadSpan)
      {
      }

      #endregion
      #region Public properties

      /// <summary>
      /// Backing field, null until first read. All 13 scalar settings share this lazy pattern, each
      /// created with this span as owner.
      /// </summary>
      private LoadSpanProperty closeIncidentOnProblemClose;
      public LoadSpanProperty CloseIncidentOnProblemClose
      {
         get
         {
            if (this.closeIncidentOnProblemClose == null)
            {
               // The same instance is returned on later reads, so a Load set through the property
               // persists on this span.
               this.closeIncidentOnProblemClose = new LoadSpanProperty(this);
            }
            return this.closeIncidentOnProblemClose;
         }
      }

      private LoadSpanProperty useCustomFields;
      public LoadSpanProperty UseCustomFields
      {
         get
         {
            if (this.useCustomFields == null)
            {
               this.useCustomFields = new LoadSpanProperty(this);
            }
            return this.useCustomFields;
         }
      }

      private LoadSpanProperty customFieldsTabName;
      public LoadSpanProperty CustomFieldsTabName
      {
         get
         {
            if (this.customFieldsTabName == null)
            {
               this.customFieldsTabName = new LoadSpanProperty(this);
            }
            return this.customFieldsTabName;
         }
      }

      private LoadSpanProperty setAssigneeAsAuthor;
      public LoadSpanProperty SetAssigneeAsAuthor
      {
         get
         {
            if (this.setAssigneeAsAuthor == null)
            {
               this.setAssigneeAsAuthor = new LoadSpanProperty(this);
            }
            return this.setAssigneeAsAuthor;
         }
      }

      private LoadSpanProperty displayAssetsTab;
      public LoadSpanProperty DisplayAssetsTab
      {
         get
         {
            if (this.displayAssetsTab == null)
            {
               this.displayAssetsTab = new LoadSpanProperty(this);
            }
            return this.displayAssetsTab;
         }
      }

      private LoadSpanProperty displayScansTab;
      public LoadSpanProperty DisplayScansTab
      {
         get
         {
            if (this.displayScansTab == null)
            {
               this.displayScansTab = new LoadSpanProperty(this);
            }
            return this.displayScansTab;
         }
      }

      private LoadSpanProperty displayConfigurationItemsTab;
      public LoadSpanProperty DisplayConfigurationItemsTab
      {
         get
         {
            if (this.displayConfigurationItemsTab == null)
            {
               this.displayConfigurationItemsTab = new LoadSpanProperty(this);
            }
            return this.displayConfigurationItemsTab;
         }
      }

      private LoadSpanProperty notifyOnCreate;
      public LoadSpanProperty NotifyOnCreate
      {
         get
         {
            if (this.notifyOnCreate == null)
            {
               this.notifyOnCreate = new LoadSpanProperty(this);
            }
            return this.notifyOnCreate;
         }
      }

      private LoadSpanProperty notifyOnWorkHistoryAdd;
      public LoadSpanProperty NotifyOnWorkHistoryAdd
      {
         get
         {
            if (this.notifyOnWorkHistoryAdd == null)
            {
               this.notifyOnWorkHistoryAdd = new LoadSpanProperty(this);
            }
            return this.notifyOnWorkHistoryAdd;
         }
      }

      private LoadSpanProperty notifyOnReassignment;
      public LoadSpanProperty NotifyOnReassignment
      {
         get
         {
            if (this.notifyOnReassignment == null)
            {
               this.notifyOnReassignment = new LoadSpanProperty(this);
            }
            return this.notifyOnReassignment;
         }
      }

      private LoadSpanProperty notifyOnWorkaroundFound;
      public LoadSpanProperty NotifyOnWorkaroundFound
      {
         get
         {
            if (this.notifyOnWorkaroundFound == null)
            {
               this.notifyOnWorkaroundFound = new LoadSpanProperty(this);
            }
            return this.notifyOnWorkaroundFound;
         }
      }

      private LoadSpanProperty notifyOnClosed;
      public LoadSpanProperty NotifyOnClosed
      {
         get
         {
            if (this.notifyOnClosed == null)
            {
               this.notifyOnClosed = new LoadSpanProperty(this);
            }
            return this.notifyOnClosed;
         }
      }

      private LoadSpanProperty notifyOnPublishedToEud;
      public LoadSpanProperty NotifyOnPublishedToEud
      {
         get
         {
            if (this.notifyOnPublishedToEud == null)
            {
               this.notifyOnPublishedToEud = new LoadSpanProperty(this);
            }
            return this.notifyOnPublishedToEud;
         }
      }

      /// <summary>
      /// First of the four related spans. Each getter creates its span with loadAllProperties false
      /// and this span as instantiating span, so it requests nothing until its flags change.
      /// </summary>
      private SupportRepresentativeLoadSpan defaultAssignee;
      public SupportRepresentativeLoadSpan DefaultAssignee
      {
         get
         {
            if (this.defaultAssignee == null)
            {
               this.defaultAssignee = new SupportRepresentativeLoadSpan(false, this);
            }
            return this.defaultAssignee;
         }
      }

      /// <summary>
      /// Uses its own load span type for the urgency/impact mapping, with the same lazy creation as
      /// the other related spans.
      /// </summary>
      private UrgencyImpactMappingLoadSpan defaultMapping;
      public UrgencyImpactMappingLoadSpan DefaultMapping
      {
         get
         {
            if (this.defaultMapping == null)
            {
               this.defaultMapping = new UrgencyImpactMappingLoadSpan(false, this);
            }
            return this.defaultMapping;
         }
      }

      private ProblemStatusLoadSpan defaultStatus;
      public ProblemStatusLoadSpan DefaultStatus
      {
         get
         {
            if (this.defaultStatus == null)
            {
               this.defaultStatus = new ProblemStatusLoadSpan(false, this);
            }
            return this.defaultStatus;
         }
      }

      /// <summary>
      /// Refers to an incident status type even though this is the problem configuration. Its span
      /// is still created and owned the same way.
      /// </summary>
      private IncidentStatusLoadSpan incidentClosureStatus;
      public IncidentStatusLoadSpan IncidentClosureStatus
      {
         get
         {
            if (this.incidentClosureStatus == null)
            {
               this.incidentClosureStatus = new IncidentStatusLoadSpan(false, this);
            }
            return this.incidentClosureStatus;
         }
      }
      #endregion
      #region Internal

      /// <summary>
      /// True if any of the 17 members is flagged. The || chain stops at the first true flag: with
      /// CloseIncidentOnProblemClose.Load true, none of the later getters run, so the four related
      /// spans are not created by this check.
      /// </summary>
      internal virtual bool LoadProperties
      {
         get
         {
            return
               CloseIncidentOnProblemClose.Load ||
               UseCustomFields.Load ||
               CustomFieldsTabName.Load ||
               SetAssigneeAsAuthor.Load ||
               DisplayAssetsTab.Load ||
               DisplayScansTab.Load ||
               DisplayConfigurationItemsTab.Load ||
               NotifyOnCreate.Load ||
               NotifyOnWorkHistoryAdd.Load ||
               NotifyOnReassignment.Load ||
               NotifyOnWorkaroundFound.Load ||
               NotifyOnClosed.Load ||
               NotifyOnPublishedToEud.Load ||
               DefaultAssignee.Load ||
               DefaultMapping.Load ||
               DefaultStatus.Load ||
               IncidentClosureStatus.Load;
         }
      }

      /// <summary>
      /// True if any member's State equals LoadSpanState.Dirty. For the four related spans only
      /// their own State is compared, not their inner flags.
      /// </summary>
      internal bool IsBaseDirty
       {
          get
          {
            return
               CloseIncidentOnProblemClose.State.Equals(LoadSpanState.Dirty) ||
               UseCustomFields.State.Equals(LoadSpanState.Dirty) ||
               CustomFieldsTabName.State.Equals(LoadSpanState.Dirty) ||
               SetAssigneeAsAuthor.State.Equals(LoadSpanState.Dirty) ||
               DisplayAssetsTab.State.Equals(LoadSpanState.Dirty) ||
               DisplayScansTab.State.Equals(LoadSpanState.Dirty) ||
               DisplayConfigurationItemsTab.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnCreate.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnWorkHistoryAdd.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnReassignment.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnWorkaroundFound.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnClosed.State.Equals(LoadSpanState.Dirty) ||
               NotifyOnPublishedToEud.State.Equals(LoadSpanState.Dirty) ||
               DefaultAssignee.State.Equals(LoadSpanState.Dirty) ||
               DefaultMapping.State.Equals(LoadSpanState.Dirty) ||
               DefaultStatus.State.Equals(LoadSpanState.Dirty) ||
               IncidentClosureStatus.State.Equals(LoadSpanState.Dirty);
             }
       }

      /// <summary>
      /// Widens this span to cover everything the other span requests, then hands over the other
      /// span's states.
      /// </summary>
      internal virtual void Merge(ProblemConfigurationLoadSpan loadSpan)
      {
         // Each scalar flag becomes this OR other. A merge can switch a setting on but never off:
         // NotifyOnClosed true here and false there stays true.
         CloseIncidentOnProblemClose.Load = CloseIncidentOnProblemClose.Load || loadSpan.CloseIncidentOnProblemClose.Load;
         UseCustomFields.Load = UseCustomFields.Load || loadSpan.UseCustomFields.Load;
         CustomFieldsTabName.Load = CustomFieldsTabName.Load || loadSpan.CustomFieldsTabName.Load;
         SetAssigneeAsAuthor.Load = SetAssigneeAsAuthor.Load || loadSpan.SetAssigneeAsAuthor.Load;
         DisplayAssetsTab.Load = DisplayAssetsTab.Load || loadSpan.DisplayAssetsTab.Load;
         DisplayScansTab.Load = DisplayScansTab.Load || loadSpan.DisplayScansTab.Load;
         DisplayConfigurationItemsTab.Load = DisplayConfigurationItemsTab.Load || loadSpan.DisplayConfigurationItemsTab.Load;
         NotifyOnCreate.Load = NotifyOnCreate.Load || loadSpan.NotifyOnCreate.Load;
         NotifyOnWorkHistoryAdd.Load = NotifyOnWorkHistoryAdd.Load || loadSpan.NotifyOnWorkHistoryAdd.Load;
         NotifyOnReassignment.Load = NotifyOnReassignment.Load || loadSpan.NotifyOnReassignment.Load;
         NotifyOnWorkaroundFound.Load = NotifyOnWorkaroundFound.Load || loadSpan.NotifyOnWorkaroundFound.Load;
         NotifyOnClosed.Load = NotifyOnClosed.Load || loadSpan.NotifyOnClosed.Load;
         NotifyOnPublishedToEud.Load = NotifyOnPublishedToEud.Load || loadSpan.NotifyOnPublishedToEud.Load;
         // Each related span is merged into its counterpart only when the other span's Load for it
         // is true. Otherwise the other side's inner flags are ignored, and this side is left as
         // it was.
         if (loadSpan.DefaultAssignee.Load)
         {
            this.DefaultAssignee.Merge(loadSpan.DefaultAssignee);
         }
         if (loadSpan.DefaultMapping.Load)
         {
            this.DefaultMapping.Merge(loadSpan.DefaultMapping);
         }
         if (loadSpan.DefaultStatus.Load)
         {
            this.DefaultStatus.Merge(loadSpan.DefaultStatus);
         }
         if (loadSpan.IncidentClosureStatus.Load)
         {
            this.IncidentClosureStatus.Merge(loadSpan.IncidentClosureStatus);
         }

         // Runs after all flags are combined. All 17 states go to SetState, including related
         // spans whose merge was skipped, and reading a related span here creates it if it was
         // still null.
         CloseIncidentOnProblemClose.SetState(loadSpan.CloseIncidentOnProblemClose.State);
         UseCustomFields.SetState(loadSpan.UseCustomFields.State);
         CustomFieldsTabName.SetState(loadSpan.CustomFieldsTabName.State);
         SetAssigneeAsAuthor.SetState(loadSpan.SetAssigneeAsAuthor.State);
         DisplayAssetsTab.SetState(loadSpan.DisplayAssetsTab.State);
         DisplayScansTab.SetState(loadSpan.DisplayScansTab.State);
         DisplayConfigurationItemsTab.SetState(loadSpan.DisplayConfigurationItemsTab.State);
         NotifyOnCreate.SetState(loadSpan.NotifyOnCreate.State);
         NotifyOnWorkHistoryAdd.SetState(loadSpan.NotifyOnWorkHistoryAdd.State);
         NotifyOnReassignment.SetState(loadSpan.NotifyOnReassignment.State);
         NotifyOnWorkaroundFound.SetState(loadSpan.NotifyOnWorkaroundFound.State);
         NotifyOnClosed.SetState(loadSpan.NotifyOnClosed.State);
         NotifyOnPublishedToEud.SetState(loadSpan.NotifyOnPublishedToEud.State);
         DefaultAssignee.SetState(loadSpan.DefaultAssignee.State);
         DefaultMapping.SetState(loadSpan.DefaultMapping.State);
         DefaultStatus.SetState(loadSpan.DefaultStatus.State);
         IncidentClosureStatus.SetState(loadSpan.IncidentClosureStatus.State);
      }
      #endregion

      /// <summary>
      /// Sets the flags of all 13 scalar settings and the Load of the four related spans to true.
      /// The related spans' inner column flags are not set here.
      /// </summary>
      public override void LoadAllProperties()
      {
         CloseIncidentOnProblemClose.Load = true;
         UseCustomFields.Load = true;
         CustomFieldsTabName.Load = true;
         SetAssigneeAsAuthor.Load = true;
         DisplayAssetsTab.Load = true;
         DisplayScansTab.Load = true;
         DisplayConfigurationItemsTab.Load = true;
         NotifyOnCreate.Load = true;
         NotifyOnWorkHistoryAdd.Load = true;
         NotifyOnReassignment.Load = true;
         NotifyOnWorkaroundFound.Load = true;
         NotifyOnClosed.Load = true;
         NotifyOnPublishedToEud.Load = true;
         DefaultAssignee.Load = true;
         DefaultMapping.Load = true;
         DefaultStatus.Load = true;
         IncidentClosureStatus.Load = true;
      }
   }
}
