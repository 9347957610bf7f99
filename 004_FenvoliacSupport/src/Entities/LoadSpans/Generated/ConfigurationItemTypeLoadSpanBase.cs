/*
 * Records which properties of a configuration item type entity to load: 23 plain property flags
 * and two nested load spans, one for a status and one for an image. Each flag is a
 * LoadSpanProperty and each nested span is its own load span; all of them are created only when
 * their getter is first read, and each is handed this span as its owner. The clone constructor
 * copies another span's flags, Merge folds another span's flags in with a logical OR and then
 * passes its states across, and LoadAllProperties turns every flag on. LoadProperties and
 * IsBaseDirty scan the same members in the same order to answer "anything to load?" and "anything
 * dirty?". ConfigurationItemTypeLoadSpan extends LoadProperties, Merge and LoadAllProperties with
 * its own three nested spans and calls these base versions first.
 */
using System;
using System.Web;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Base class for entity ConfigurationItemTypeLoadSpan. Please make any manual edits on the descended class, as this code will be updated by the entity processor.
	/// </summary>
	public abstract class ConfigurationItemTypeLoadSpanBase : LoadSpanBase
	{
		

		/// <summary>
		/// Every field below stays null until its public getter is first read. After that the
		/// getter keeps returning the same instance, so reading a getter always allocates on a
		/// fresh span.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty warrantyExpirationDays;
		private LoadSpanProperty warrantyOtherEmail;
		private LoadSpanProperty warrantyDefaultInterval;
		private LoadSpanProperty maintenanceExpirationDays;
		private LoadSpanProperty maintenanceOtherEmail;
		private LoadSpanProperty maintenanceDefaultInterval;
		private LoadSpanProperty leaseExpirationDays;
		private LoadSpanProperty leaseOtherEmail;
		private LoadSpanProperty leaseDefaultInterval;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty customFieldCollectionIdentifier;
		private LoadSpanProperty associatedItemEnabled;
		private LoadSpanProperty associatedItemRequired;
		private LoadSpanProperty requireWorkHistoryOnSave;
		private LoadSpanProperty notifyOnInitialSave;
		private LoadSpanProperty notifyOnStatusChange;
		private LoadSpanProperty notifyOnWorkHistoryAdded;
		private LoadSpanProperty optionalFields;
		private LoadSpanProperty availableAssociatedItemTypes;
		private LoadSpanProperty warrantyWhoToNotify;
		private LoadSpanProperty maintenanceWhoToNotify;
		private LoadSpanProperty leaseWhoToNotify;
        /// <summary>
        /// Nested spans are built lazily as (false, this): they do not load everything, and this
        /// span is their instantiating span.
        /// </summary>
        private ConfigurationItemStatusLoadSpan defaultStatus;
        private ConfigurationItemTypeImageLoadSpan defaultRelationshipImage;
        
		/// <summary>
		/// Creates a clone of the supplied load span.
		/// </summary>
		protected ConfigurationItemTypeLoadSpanBase(ConfigurationItemTypeLoadSpanBase loadSpan) : this(false, null)
		{
			// The clone starts from this(false, null), so it has no instantiating span. Its own
			// Load flag is copied first, then each member flag.
			Load = loadSpan.Load;
			// Both getters are read here, so any null fields on the source are created as a side
			// effect of copying. Only Load flags are copied, not states.
			Name.Load = loadSpan.Name.Load;
			WarrantyExpirationDays.Load = loadSpan.WarrantyExpirationDays.Load;
			WarrantyOtherEmail.Load = loadSpan.WarrantyOtherEmail.Load;
			WarrantyDefaultInterval.Load = loadSpan.WarrantyDefaultInterval.Load;
			MaintenanceExpirationDays.Load = loadSpan.MaintenanceExpirationDays.Load;
			MaintenanceOtherEmail.Load = loadSpan.MaintenanceOtherEmail.Load;
			MaintenanceDefaultInterval.Load = loadSpan.MaintenanceDefaultInterval.Load;
			LeaseExpirationDays.Load = loadSpan.LeaseExpirationDays.Load;
			LeaseOtherEmail.Load = loadSpan.LeaseOtherEmail.Load;
			LeaseDefaultInterval.Load = loadSpan.LeaseDefaultInterval.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			CustomFieldCollectionIdentifier.Load = loadSpan.CustomFieldCollectionIdentifier.Load;
			AssociatedItemEnabled.Load = loadSpan.AssociatedItemEnabled.Load;
			AssociatedItemRequired.Load = loadSpan.AssociatedItemRequired.Load;
			RequireWorkHistoryOnSave.Load = loadSpan.RequireWorkHistoryOnSave.Load;
			NotifyOnInitialSave.Load = loadSpan.NotifyOnInitialSave.Load;
			NotifyOnStatusChange.Load = loadSpan.NotifyOnStatusChange.Load;
			NotifyOnWorkHistoryAdded.Load = loadSpan.NotifyOnWorkHistoryAdded.Load;
			OptionalFields.Load = loadSpan.OptionalFields.Load;
			AvailableAssociatedItemTypes.Load = loadSpan.AvailableAssociatedItemTypes.Load;
			WarrantyWhoToNotify.Load = loadSpan.WarrantyWhoToNotify.Load;
			MaintenanceWhoToNotify.Load = loadSpan.MaintenanceWhoToNotify.Load;
			LeaseWhoToNotify.Load = loadSpan.LeaseWhoToNotify.Load;
            
			// A nested span is deep-copied only when the source's span is marked to load.
			// Otherwise the field stays null and the getter later builds an empty (false, this)
			// span. For example, a source whose DefaultStatus.Load is false yields a clone whose
			// DefaultStatus starts unloaded.
			if(loadSpan.DefaultStatus.Load)
			{
				defaultStatus = new ConfigurationItemStatusLoadSpan(loadSpan.DefaultStatus);
			}
			if(loadSpan.DefaultRelationshipImage.Load)
			{
				defaultRelationshipImage = new ConfigurationItemTypeImageLoadSpan(loadSpan.DefaultRelationshipImage);
			}
		}
		
		/// <summary>
		/// Instantiates a new ConfigurationItemTypeLoadSpan.
		/// </summary>
		protected ConfigurationItemTypeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}


		/// <summary>
		/// This lazy-create getter is the pattern every flag property below repeats: create with
		/// this span as owner on first read, then return the cached instance.
		/// </summary>
		public LoadSpanProperty Name 
		{ 
			get
			{
				if(name == null)
				{
					name = new LoadSpanProperty(this);
				}
				return name;
			}
		}
		public LoadSpanProperty WarrantyExpirationDays 
		{ 
			get
			{
				if(warrantyExpirationDays == null)
				{
					warrantyExpirationDays = new LoadSpanProperty(this);
				}
				return warrantyExpirationDays;
			}
		}
		public LoadSpanProperty WarrantyOtherEmail 
		{ 
			get
			{
				if(warrantyOtherEmail == null)
				{
					warrantyOtherEmail = new LoadSpanProperty(this);
				}
				return warrantyOtherEmail;
			}
		}
		public LoadSpanProperty WarrantyDefaultInterval 
		{ 
			get
			{
				if(warrantyDefaultInterval == null)
				{
					warrantyDefaultInterval = new LoadSpanProperty(this);
				}
				return warrantyDefaultInterval;
			}
		}
		public LoadSpanProperty MaintenanceExpirationDays 
		{ 
			get
			{
				if(maintenanceExpirationDays == null)
				{
					maintenanceExpirationDays = new LoadSpanProperty(this);
				}
				return maintenanceExpirationDays;
			}
		}
		public LoadSpanProperty MaintenanceOtherEmail 
		{ 
			get
			{
				if(maintenanceOtherEmail == null)
				{
					maintenanceOtherEmail = new LoadSpanProperty(this);
				}
				return maintenanceOtherEmail;
			}
		}
		public LoadSpanProperty MaintenanceDefaultInterval 
		{ 
			get
			{
				if(maintenanceDefaultInterval == null)
				{
					maintenanceDefaultInterval = new LoadSpanProperty(this);
				}
				return maintenanceDefaultInterval;
			}
		}
		public LoadSpanProperty LeaseExpirationDays 
		{ 
			get
			{
				if(leaseExpirationDays == null)
				{
					leaseExpirationDays = new LoadSpanProperty(this);
				}
				return leaseExpirationDays;
			}
		}
		public LoadSpanProperty LeaseOtherEmail 
		{ 
			get
			{
				if(leaseOtherEmail == null)
				{
					leaseOtherEmail = new LoadSpanProperty(this);
				}
				return leaseOtherEmail;
			}
		}
		public LoadSpanProperty LeaseDefaultInterval 
		{ 
			get
			{
				if(leaseDefaultInterval == null)
				{
					leaseDefaultInterval = new LoadSpanProperty(this);
				}
				return leaseDefaultInterval;
			}
		}
		public LoadSpanProperty PendingDeletion 
		{ 
			get
			{
				if(pendingDeletion == null)
				{
					pendingDeletion = new LoadSpanProperty(this);
				}
				return pendingDeletion;
			}
		}
		public LoadSpanProperty CustomFieldCollectionIdentifier 
		{ 
			get
			{
				if(customFieldCollectionIdentifier == null)
				{
					customFieldCollectionIdentifier = new LoadSpanProperty(this);
				}
				return customFieldCollectionIdentifier;
			}
		}
		public LoadSpanProperty AssociatedItemEnabled 
		{ 
			get
			{
				if(associatedItemEnabled == null)
				{
					associatedItemEnabled = new LoadSpanProperty(this);
				}
				return associatedItemEnabled;
			}
		}
		public LoadSpanProperty AssociatedItemRequired 
		{ 
			get
			{
				if(associatedItemRequired == null)
				{
					associatedItemRequired = new LoadSpanProperty(this);
				}
				return associatedItemRequired;
			}
		}
		public LoadSpanProperty RequireWorkHistoryOnSave 
		{ 
			get
			{
				if(requireWorkHistoryOnSave == null)
				{
					requireWorkHistoryOnSave = new LoadSpanProperty(this);
				}
				return requireWorkHistoryOnSave;
			}
		}
		public LoadSpanProperty NotifyOnInitialSave 
		{ 
			get
			{
				if(notifyOnInitialSave == null)
				{
					notifyOnInitialSave = new LoadSpanProperty(this);
				}
				return notifyOnInitialSave;
			}
		}
		public LoadSpanProperty NotifyOnStatusChange 
		{ 
			get
			{
				if(notifyOnStatusChange == null)
				{
					notifyOnStatusChange = new LoadSpanProperty(this);
				}
				return notifyOnStatusChange;
			}
		}
		public LoadSpanProperty NotifyOnWorkHistoryAdded 
		{ 
			get
			{
				if(notifyOnWorkHistoryAdded == null)
				{
					notifyOnWorkHistoryAdded = new LoadSpanProperty(this);
				}
				return notifyOnWorkHistoryAdded;
			}
		}
		public LoadSpanProperty OptionalFields 
		{ 
			get
			{
				if(optionalFields == null)
				{
					optionalFields = new LoadSpanProperty(this);
				}
				return optionalFields;
			}
		}
		public LoadSpanProperty AvailableAssociatedItemTypes 
		{ 
			get
			{
				if(availableAssociatedItemTypes == null)
				{
					availableAssociatedItemTypes = new LoadSpanProperty(this);
				}
				return availableAssociatedItemTypes;
			}
		}
		public LoadSpanProperty WarrantyWhoToNotify 
		{ 
			get
			{
				if(warrantyWhoToNotify == null)
				{
					warrantyWhoToNotify = new LoadSpanProperty(this);
				}
				return warrantyWhoToNotify;
			}
		}
		public LoadSpanProperty MaintenanceWhoToNotify 
		{ 
			get
			{
				if(maintenanceWhoToNotify == null)
				{
					maintenanceWhoToNotify = new LoadSpanProperty(this);
				}
				return maintenanceWhoToNotify;
			}
		}
		public LoadSpanProperty LeaseWhoToNotify 
		{ 
			get
			{
				if(leaseWhoToNotify == null)
				{
					leaseWhoToNotify = new LoadSpanProperty(this);
				}
				return leaseWhoToNotify;
			}
		}
		/// <summary>
		/// Returns a nested span rather than a flag, so a caller can mark the related status itself
		/// and choose which of its properties to load.
		/// </summary>
		public ConfigurationItemStatusLoadSpan DefaultStatus
		{
			get
			{
				if(defaultStatus == null)
				{
					defaultStatus = new ConfigurationItemStatusLoadSpan(false, this);
				}
				return defaultStatus;
			}
		}
		
		public ConfigurationItemTypeImageLoadSpan DefaultRelationshipImage
		{
			get
			{
				if(defaultRelationshipImage == null)
				{
					defaultRelationshipImage = new ConfigurationItemTypeImageLoadSpan(false, this);
				}
				return defaultRelationshipImage;
			}
		}
		

		/// <summary>
		/// Virtual so the derived span can OR in its extra nested spans. The || chain stops at the
		/// first true flag: if Name.Load is true, no later getter runs. If every flag is false, all
		/// 25 members end up created. Nested spans count only through their own Load flag, not
		/// through their inner properties.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return Name.Load
				 || WarrantyExpirationDays.Load
				 || WarrantyOtherEmail.Load
				 || WarrantyDefaultInterval.Load
				 || MaintenanceExpirationDays.Load
				 || MaintenanceOtherEmail.Load
				 || MaintenanceDefaultInterval.Load
				 || LeaseExpirationDays.Load
				 || LeaseOtherEmail.Load
				 || LeaseDefaultInterval.Load
				 || PendingDeletion.Load
				 || CustomFieldCollectionIdentifier.Load
				 || AssociatedItemEnabled.Load
				 || AssociatedItemRequired.Load
				 || RequireWorkHistoryOnSave.Load
				 || NotifyOnInitialSave.Load
				 || NotifyOnStatusChange.Load
				 || NotifyOnWorkHistoryAdded.Load
				 || OptionalFields.Load
				 || AvailableAssociatedItemTypes.Load
				 || WarrantyWhoToNotify.Load
				 || MaintenanceWhoToNotify.Load
				 || LeaseWhoToNotify.Load
				 || DefaultStatus.Load
				 || DefaultRelationshipImage.Load;
			}
		}

		/// <summary>
		/// True if any member's State equals LoadSpanState.Dirty, checked in the same order as
		/// LoadProperties and with the same short-circuit. The derived IsDirty combines this result
		/// with the dirtiness of its own nested spans.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return Name.State.Equals(LoadSpanState.Dirty)
				 || WarrantyExpirationDays.State.Equals(LoadSpanState.Dirty)
				 || WarrantyOtherEmail.State.Equals(LoadSpanState.Dirty)
				 || WarrantyDefaultInterval.State.Equals(LoadSpanState.Dirty)
				 || MaintenanceExpirationDays.State.Equals(LoadSpanState.Dirty)
				 || MaintenanceOtherEmail.State.Equals(LoadSpanState.Dirty)
				 || MaintenanceDefaultInterval.State.Equals(LoadSpanState.Dirty)
				 || LeaseExpirationDays.State.Equals(LoadSpanState.Dirty)
				 || LeaseOtherEmail.State.Equals(LoadSpanState.Dirty)
				 || LeaseDefaultInterval.State.Equals(LoadSpanState.Dirty)
				 || PendingDeletion.State.Equals(LoadSpanState.Dirty)
				 || CustomFieldCollectionIdentifier.State.Equals(LoadSpanState.Dirty)
				 || AssociatedItemEnabled.State.Equals(LoadSpanState.Dirty)
				 || AssociatedItemRequired.State.Equals(LoadSpanState.Dirty)
				 || RequireWorkHistoryOnSave.State.Equals(LoadSpanState.Dirty)
				 || NotifyOnInitialSave.State.Equals(LoadSpanState.Dirty)
				 || NotifyOnStatusChange.State.Equals(LoadSpanState.Dirty)
				 || NotifyOnWorkHistoryAdded.State.Equals(LoadSpanState.Dirty)
				 || OptionalFields.State.Equals(LoadSpanState.Dirty)
				 || AvailableAssociatedItemTypes.State.Equals(LoadSpanState.Dirty)
				 || WarrantyWhoToNotify.State.Equals(LoadSpanState.Dirty)
				 || MaintenanceWhoToNotify.State.Equals(LoadSpanState.Dirty)
				 || LeaseWhoToNotify.State.Equals(LoadSpanState.Dirty)
				 || DefaultStatus.State.Equals(LoadSpanState.Dirty)
				 || DefaultRelationshipImage.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		/// <summary>
		/// Takes the derived type, so both sides expose the same members. Merge changes the members
		/// only; this span's own Load flag is left as it was.
		/// </summary>
		internal virtual void Merge(ConfigurationItemTypeLoadSpan loadSpan)
		{
			// The OR makes a flag sticky. If this side is false and the other is true, the result
			// is true; if this side is true and the other is false, it stays true. A merge can
			// therefore only widen what is loaded, never narrow it.
			Name.Load = Name.Load || loadSpan.Name.Load;
			WarrantyExpirationDays.Load = WarrantyExpirationDays.Load || loadSpan.WarrantyExpirationDays.Load;
			WarrantyOtherEmail.Load = WarrantyOtherEmail.Load || loadSpan.WarrantyOtherEmail.Load;
			WarrantyDefaultInterval.Load = WarrantyDefaultInterval.Load || loadSpan.WarrantyDefaultInterval.Load;
			MaintenanceExpirationDays.Load = MaintenanceExpirationDays.Load || loadSpan.MaintenanceExpirationDays.Load;
			MaintenanceOtherEmail.Load = MaintenanceOtherEmail.Load || loadSpan.MaintenanceOtherEmail.Load;
			MaintenanceDefaultInterval.Load = MaintenanceDefaultInterval.Load || loadSpan.MaintenanceDefaultInterval.Load;
			LeaseExpirationDays.Load = LeaseExpirationDays.Load || loadSpan.LeaseExpirationDays.Load;
			LeaseOtherEmail.Load = LeaseOtherEmail.Load || loadSpan.LeaseOtherEmail.Load;
			LeaseDefaultInterval.Load = LeaseDefaultInterval.Load || loadSpan.LeaseDefaultInterval.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			CustomFieldCollectionIdentifier.Load = CustomFieldCollectionIdentifier.Load || loadSpan.CustomFieldCollectionIdentifier.Load;
			AssociatedItemEnabled.Load = AssociatedItemEnabled.Load || loadSpan.AssociatedItemEnabled.Load;
			AssociatedItemRequired.Load = AssociatedItemRequired.Load || loadSpan.AssociatedItemRequired.Load;
			RequireWorkHistoryOnSave.Load = RequireWorkHistoryOnSave.Load || loadSpan.RequireWorkHistoryOnSave.Load;
			NotifyOnInitialSave.Load = NotifyOnInitialSave.Load || loadSpan.NotifyOnInitialSave.Load;
			NotifyOnStatusChange.Load = NotifyOnStatusChange.Load || loadSpan.NotifyOnStatusChange.Load;
			NotifyOnWorkHistoryAdded.Load = NotifyOnWorkHistoryAdded.Load || loadSpan.NotifyOnWorkHistoryAdded.Load;
			OptionalFields.Load = OptionalFields.Load || loadSpan.OptionalFields.Load;
			AvailableAssociatedItemTypes.Load = AvailableAssociatedItemTypes.Load || loadSpan.AvailableAssociatedItemTypes.Load;
			WarrantyWhoToNotify.Load = WarrantyWhoToNotify.Load || loadSpan.WarrantyWhoToNotify.Load;
			MaintenanceWhoToNotify.Load = MaintenanceWhoToNotify.Load || loadSpan.MaintenanceWhoToNotify.Load;
			LeaseWhoToNotify.Load = LeaseWhoToNotify.Load || loadSpan.LeaseWhoToNotify.Load;
			// A nested span is merged only when the other side wants it loaded. If it is not
			// wanted, this side's nested span keeps its current flags.
			if(loadSpan.DefaultStatus.Load)
			{
				DefaultStatus.Merge(loadSpan.DefaultStatus);
			}
			if(loadSpan.DefaultRelationshipImage.Load)
			{
				DefaultRelationshipImage.Merge(loadSpan.DefaultRelationshipImage);
			}
			
			// set states now, so that we get a chance to merge dirty ones into our own states before setting the state to match.
			Name.SetState(loadSpan.Name.State);
			// SetState is called for every member, not just for the members whose flags changed
			// above. Every member's state is therefore given the other span's state, whatever
			// happened to its Load flag.
			WarrantyExpirationDays.SetState(loadSpan.WarrantyExpirationDays.State);
			WarrantyOtherEmail.SetState(loadSpan.WarrantyOtherEmail.State);
			WarrantyDefaultInterval.SetState(loadSpan.WarrantyDefaultInterval.State);
			MaintenanceExpirationDays.SetState(loadSpan.MaintenanceExpirationDays.State);
			MaintenanceOtherEmail.SetState(loadSpan.MaintenanceOtherEmail.State);
			MaintenanceDefaultInterval.SetState(loadSpan.MaintenanceDefaultInterval.State);
			LeaseExpirationDays.SetState(loadSpan.LeaseExpirationDays.State);
			LeaseOtherEmail.SetState(loadSpan.LeaseOtherEmail.State);
			LeaseDefaultInterval.SetState(loadSpan.LeaseDefaultInterval.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			CustomFieldCollectionIdentifier.SetState(loadSpan.CustomFieldCollectionIdentifier.State);
			AssociatedItemEnabled.SetState(loadSpan.AssociatedItemEnabled.State);
			AssociatedItemRequired.SetState(loadSpan.AssociatedItemRequired.State);
			RequireWorkHistoryOnSave.SetState(loadSpan.RequireWorkHistoryOnSave.State);
			NotifyOnInitialSave.SetState(loadSpan.NotifyOnInitialSave.State);
			NotifyOnStatusChange.SetState(loadSpan.NotifyOnStatusChange.State);
			NotifyOnWorkHistoryAdded.SetState(loadSpan.NotifyOnWorkHistoryAdded.State);
			OptionalFields.SetState(loadSpan.OptionalFields.State);
			AvailableAssociatedItemTypes.SetState(loadSpan.AvailableAssociatedItemTypes.State);
			WarrantyWhoToNotify.SetState(loadSpan.WarrantyWhoToNotify.State);
			MaintenanceWhoToNotify.SetState(loadSpan.MaintenanceWhoToNotify.State);
			LeaseWhoToNotify.SetState(loadSpan.LeaseWhoToNotify.State);
			// State is passed down to the nested spans even when their Merge call was skipped
			// above.
			DefaultStatus.SetState(loadSpan.DefaultStatus.State);
			DefaultRelationshipImage.SetState(loadSpan.DefaultRelationshipImage.State);
			
		}

		/// <summary>
		/// Sets only the flags held here, all 25 of them. The derived override calls this first and
		/// then turns on its three extra nested spans.
		/// </summary>
		public override void LoadAllProperties()
		{
			Name.Load = true;
			WarrantyExpirationDays.Load = true;
			WarrantyOtherEmail.Load = true;
			WarrantyDefaultInterval.Load = true;
			MaintenanceExpirationDays.Load = true;
			MaintenanceOtherEmail.Load = true;
			MaintenanceDefaultInterval.Load = true;
			LeaseExpirationDays.Load = true;
			LeaseOtherEmail.Load = true;
			LeaseDefaultInterval.Load = true;
			PendingDeletion.Load = true;
			CustomFieldCollectionIdentifier.Load = true;
			AssociatedItemEnabled.Load = true;
			AssociatedItemRequired.Load = true;
			RequireWorkHistoryOnSave.Load = true;
			NotifyOnInitialSave.Load = true;
			NotifyOnStatusChange.Load = true;
			NotifyOnWorkHistoryAdded.Load = true;
			OptionalFields.Load = true;
			AvailableAssociatedItemTypes.Load = true;
			WarrantyWhoToNotify.Load = true;
			MaintenanceWhoToNotify.Load = true;
			LeaseWhoToNotify.Load = true;
			// Only the nested span's own Load flag is set here; this method does not touch the
			// nested span's inner property flags.
			DefaultStatus.Load = true;
			DefaultRelationshipImage.Load = true;
		}
	}
}
