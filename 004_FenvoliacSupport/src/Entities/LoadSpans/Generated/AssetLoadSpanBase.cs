/*
 * Holds the base load selection for an asset: one flag per scalar field, plus nested spans for the
 * configuration item, asset type and integration definition relations. Every member is created on
 * first read, so a fresh span holds no member objects until they are queried. The derived asset
 * span calls this class's copy constructor, Merge and LoadAllProperties first, then handles its
 * own additions. It relies on LoadProperties and IsBaseDirty here for the answers about base
 * members.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Each member appears in five places: the copy constructor, LoadProperties, IsBaseDirty, Merge
	/// and LoadAllProperties. A new member must be added to all of them to be copied, counted,
	/// checked for dirtiness, merged and loaded.
	/// </summary>
	public abstract class AssetLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Starts as a standalone span with no parent, then copies the top-level Load flag and each
		/// field flag. The three relation spans are deep-copied through their own copy constructors
		/// only when loaded, so the copy holds no child span objects from the source.
		/// </summary>
		protected AssetLoadSpanBase(AssetLoadSpanBase loadSpan)
			: this(false, null)
		{
			// The span's own Load flag, inherited from LoadSpanBase, is copied before the member
			// flags.
			Load = loadSpan.Load;
			Guid.Load = loadSpan.Guid.Load;
			Name.Load = loadSpan.Name.Load;
			InventoryAssetID.Load = loadSpan.InventoryAssetID.Load;
			Manufacturer.Load = loadSpan.Manufacturer.Load;
			Model.Load = loadSpan.Model.Load;
			Location.Load = loadSpan.Location.Load;
			TagNumber.Load = loadSpan.TagNumber.Load;
			SerialNumber.Load = loadSpan.SerialNumber.Load;
			PurchaseDate.Load = loadSpan.PurchaseDate.Load;
			WarrantyEndDate.Load = loadSpan.WarrantyEndDate.Load;
			MaintenanceEndDate.Load = loadSpan.MaintenanceEndDate.Load;
			Comments.Load = loadSpan.Comments.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			SynchronizationKey.Load = loadSpan.SynchronizationKey.Load;
			UnitCount.Load = loadSpan.UnitCount.Load;
			UnitLabel.Load = loadSpan.UnitLabel.Load;
			ItemCostPrice.Load = loadSpan.ItemCostPrice.Load;
			ItemListPrice.Load = loadSpan.ItemListPrice.Load;
			LowUnitCountNotifSent.Load = loadSpan.LowUnitCountNotifSent.Load;
			Source.Load = loadSpan.Source.Load;
			// An unloaded relation stays null in the copy. Testing loadSpan's relation reads it
			// through its getter, which creates it on the source if it was never read before.
			if (loadSpan.AssociatedConfigurationItem.Load)
			{
				associatedConfigurationItem = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItem);
			}
			if (loadSpan.Type.Load)
			{
				type = new AssetTypeLoadSpan(loadSpan.Type);
			}
			if (loadSpan.RDBIntegrationDefinition.Load)
			{
				rDBIntegrationDefinition = new AssetRDBIntegrationDefinitionLoadSpan(loadSpan.RDBIntegrationDefinition);
			}
		}

		/// <summary>
		/// Used both for top-level spans, with a null parent, and for child spans that a parent's
		/// getter creates with itself as parent. loadAllProperties is passed to LoadSpanBase
		/// unchanged.
		/// </summary>
		protected AssetLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#region Public Properties
		/// <summary>
		/// Each field flag follows the same pattern: null until first read, then a LoadSpanProperty
		/// owned by this span that later reads reuse.
		/// </summary>
		private LoadSpanProperty guid;
		public LoadSpanProperty Guid
		{
			get
			{
				if (this.guid == null)
					this.guid = new LoadSpanProperty(this);
				return guid;
			}
		}
		/// <summary>
		/// The derived span's display-name handler also switches this flag on.
		/// </summary>
		private LoadSpanProperty name;
		public LoadSpanProperty Name
		{
			get
			{
				if (this.name == null)
					this.name = new LoadSpanProperty(this);
				return name;
			}
		}
		private LoadSpanProperty inventoryAssetID;
		public LoadSpanProperty InventoryAssetID
		{
			get
			{
				if (this.inventoryAssetID == null)
					this.inventoryAssetID = new LoadSpanProperty(this);
				return inventoryAssetID;
			}
		}
		private LoadSpanProperty manufacturer;
		public LoadSpanProperty Manufacturer
		{
			get
			{
				if (this.manufacturer == null)
					this.manufacturer = new LoadSpanProperty(this);
				return manufacturer;
			}
		}
		private LoadSpanProperty model;
		public LoadSpanProperty Model
		{
			get
			{
				if (this.model == null)
					this.model = new LoadSpanProperty(this);
				return model;
			}
		}
		private LoadSpanProperty location;
		public LoadSpanProperty Location
		{
			get
			{
				if (this.location == null)
					this.location = new LoadSpanProperty(this);
				return location;
			}
		}
		private LoadSpanProperty tagNumber;
		public LoadSpanProperty TagNumber
		{
			get
			{
				if (this.tagNumber == null)
					this.tagNumber = new LoadSpanProperty(this);
				return tagNumber;
			}
		}
		private LoadSpanProperty serialNumber;
		public LoadSpanProperty SerialNumber
		{
			get
			{
				if (this.serialNumber == null)
					this.serialNumber = new LoadSpanProperty(this);
				return serialNumber;
			}
		}
		private LoadSpanProperty purchaseDate;
		public LoadSpanProperty PurchaseDate
		{
			get
			{
				if (this.purchaseDate == null)
					this.purchaseDate = new LoadSpanProperty(this);
				return purchaseDate;
			}
		}
		private LoadSpanProperty warrantyEndDate;
		public LoadSpanProperty WarrantyEndDate
		{
			get
			{
				if (this.warrantyEndDate == null)
					this.warrantyEndDate = new LoadSpanProperty(this);
				return warrantyEndDate;
			}
		}
		private LoadSpanProperty maintenanceEndDate;
		public LoadSpanProperty MaintenanceEndDate
		{
			get
			{
				if (this.maintenanceEndDate == null)
					this.maintenanceEndDate = new LoadSpanProperty(this);
				return maintenanceEndDate;
			}
		}
		private LoadSpanProperty comments;
		public LoadSpanProperty Comments
		{
			get
			{
				if (this.comments == null)
					this.comments = new LoadSpanProperty(this);
				return comments;
			}
		}
		private LoadSpanProperty pendingDeletion;
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (this.pendingDeletion == null)
					this.pendingDeletion = new LoadSpanProperty(this);
				return pendingDeletion;
			}
		}
		private LoadSpanProperty synchronizationKey;
		public LoadSpanProperty SynchronizationKey
		{
			get
			{
				if (this.synchronizationKey == null)
					this.synchronizationKey = new LoadSpanProperty(this);
				return synchronizationKey;
			}
		}
		private LoadSpanProperty unitCount;
		public LoadSpanProperty UnitCount
		{
			get
			{
				if (this.unitCount == null)
					this.unitCount = new LoadSpanProperty(this);
				return unitCount;
			}
		}
		private LoadSpanProperty unitLabel;
		public LoadSpanProperty UnitLabel
		{
			get
			{
				if (this.unitLabel == null)
					this.unitLabel = new LoadSpanProperty(this);
				return unitLabel;
			}
		}
		private LoadSpanProperty itemCostPrice;
		public LoadSpanProperty ItemCostPrice
		{
			get
			{
				if (this.itemCostPrice == null)
					this.itemCostPrice = new LoadSpanProperty(this);
				return itemCostPrice;
			}
		}
		private LoadSpanProperty itemListPrice;
		public LoadSpanProperty ItemListPrice
		{
			get
			{
				if (this.itemListPrice == null)
					this.itemListPrice = new LoadSpanProperty(this);
				return itemListPrice;
			}
		}
		private LoadSpanProperty lowUnitCountNotifSent;
		public LoadSpanProperty LowUnitCountNotifSent
		{
			get
			{
				if (this.lowUnitCountNotifSent == null)
					this.lowUnitCountNotifSent = new LoadSpanProperty(this);
				return lowUnitCountNotifSent;
			}
		}
		private LoadSpanProperty source;
		public LoadSpanProperty Source
		{
			get
			{
				if (this.source == null)
					this.source = new LoadSpanProperty(this);
				return source;
			}
		}

		/// <summary>
		/// Relation spans are built with loadAllProperties false and this span as parent, so a
		/// newly reached relation starts with none of its own fields selected.
		/// </summary>
		private ConfigurationItemLoadSpan associatedConfigurationItem;
		public ConfigurationItemLoadSpan AssociatedConfigurationItem
		{
			get
			{
				if (this.associatedConfigurationItem == null)
					this.associatedConfigurationItem = new ConfigurationItemLoadSpan(false, this);
				return this.associatedConfigurationItem;
			}
		}
		/// <summary>
		/// The derived span's handlers set flags inside Type, so reaching it from there creates it
		/// as well.
		/// </summary>
		private AssetTypeLoadSpan type;
		public AssetTypeLoadSpan Type
		{
			get
			{
				if(this.type == null)
					this.type = new AssetTypeLoadSpan(false, this);
				return this.type;
			}
		}

		private AssetRDBIntegrationDefinitionLoadSpan rDBIntegrationDefinition;
		public AssetRDBIntegrationDefinitionLoadSpan RDBIntegrationDefinition
		{
			get
			{
				if (this.rDBIntegrationDefinition == null)
					this.rDBIntegrationDefinition = new AssetRDBIntegrationDefinitionLoadSpan(false, this);
				return this.rDBIntegrationDefinition;
			}
		}
					#endregion

		#region Internal Properties
		/// <summary>
		/// True if any field flag or relation span asks to be loaded. Relations are tested only
		/// through their own Load flag, not through their field selections. Each test creates its
		/// member if needed, so one call fills in every member. The derived span overrides this to
		/// add its own members.
		/// </summary>
		virtual internal bool LoadProperties
		{
			get
			{
				return (Guid.Load || Name.Load || InventoryAssetID.Load || Manufacturer.Load || Model.Load || Location.Load || TagNumber.Load || SerialNumber.Load || PurchaseDate.Load || WarrantyEndDate.Load || MaintenanceEndDate.Load || Comments.Load || PendingDeletion.Load || SynchronizationKey.Load || UnitCount.Load || UnitLabel.Load || ItemCostPrice.Load || ItemListPrice.Load || LowUnitCountNotifSent.Load || Source.Load || AssociatedConfigurationItem.Load || Type.Load || RDBIntegrationDefinition.Load);
			}
		}
		#endregion internal properties

		#region Dirty Properties
		/// <summary>
		/// Reports whether any base member is in the Dirty state. One dirty member is enough, and
		/// the || chain stops at the first one found.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					Guid.State.Equals(LoadSpanState.Dirty)
				|| Name.State.Equals(LoadSpanState.Dirty)
				|| InventoryAssetID.State.Equals(LoadSpanState.Dirty)
				|| Manufacturer.State.Equals(LoadSpanState.Dirty)
				|| Model.State.Equals(LoadSpanState.Dirty)
				|| Location.State.Equals(LoadSpanState.Dirty)
				|| TagNumber.State.Equals(LoadSpanState.Dirty)
				|| SerialNumber.State.Equals(LoadSpanState.Dirty)
				|| PurchaseDate.State.Equals(LoadSpanState.Dirty)
				|| WarrantyEndDate.State.Equals(LoadSpanState.Dirty)
				|| MaintenanceEndDate.State.Equals(LoadSpanState.Dirty)
				|| Comments.State.Equals(LoadSpanState.Dirty)
				|| PendingDeletion.State.Equals(LoadSpanState.Dirty)
				|| SynchronizationKey.State.Equals(LoadSpanState.Dirty)
				|| UnitCount.State.Equals(LoadSpanState.Dirty)
				|| UnitLabel.State.Equals(LoadSpanState.Dirty)
				|| ItemCostPrice.State.Equals(LoadSpanState.Dirty)
				|| ItemListPrice.State.Equals(LoadSpanState.Dirty)
				|| LowUnitCountNotifSent.State.Equals(LoadSpanState.Dirty)
				|| Source.State.Equals(LoadSpanState.Dirty)
				|| AssociatedConfigurationItem.State.Equals(LoadSpanState.Dirty)
				|| Type.State.Equals(LoadSpanState.Dirty)
				|| RDBIntegrationDefinition.State.Equals(LoadSpanState.Dirty)
				;
			}
		}
		#endregion

		#region Merge
		/// <summary>
		/// Widens this selection by another asset span. Each field flag becomes the OR of both
		/// sides, so nothing either side requested is lost: Model false here and true there ends
		/// true.
		/// </summary>
		internal virtual void Merge(AssetLoadSpan loadSpan)
		{
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			Name.Load = Name.Load || loadSpan.Name.Load;
			InventoryAssetID.Load = InventoryAssetID.Load || loadSpan.InventoryAssetID.Load;
			Manufacturer.Load = Manufacturer.Load || loadSpan.Manufacturer.Load;
			Model.Load = Model.Load || loadSpan.Model.Load;
			Location.Load = Location.Load || loadSpan.Location.Load;
			TagNumber.Load = TagNumber.Load || loadSpan.TagNumber.Load;
			SerialNumber.Load = SerialNumber.Load || loadSpan.SerialNumber.Load;
			PurchaseDate.Load = PurchaseDate.Load || loadSpan.PurchaseDate.Load;
			WarrantyEndDate.Load = WarrantyEndDate.Load || loadSpan.WarrantyEndDate.Load;
			MaintenanceEndDate.Load = MaintenanceEndDate.Load || loadSpan.MaintenanceEndDate.Load;
			Comments.Load = Comments.Load || loadSpan.Comments.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			SynchronizationKey.Load = SynchronizationKey.Load || loadSpan.SynchronizationKey.Load;
			UnitCount.Load = UnitCount.Load || loadSpan.UnitCount.Load;
			UnitLabel.Load = UnitLabel.Load || loadSpan.UnitLabel.Load;
			ItemCostPrice.Load = ItemCostPrice.Load || loadSpan.ItemCostPrice.Load;
			ItemListPrice.Load = ItemListPrice.Load || loadSpan.ItemListPrice.Load;
			LowUnitCountNotifSent.Load = LowUnitCountNotifSent.Load || loadSpan.LowUnitCountNotifSent.Load;
			Source.Load = Source.Load || loadSpan.Source.Load;

			// A relation the other span does not load is skipped, so this side's relation keeps
			// its current selection.
			if (loadSpan.AssociatedConfigurationItem.Load)
			{
				AssociatedConfigurationItem.Merge(loadSpan.AssociatedConfigurationItem);
			}
			if (loadSpan.Type.Load)
			{
				Type.Merge(loadSpan.Type);
			}
			if (loadSpan.RDBIntegrationDefinition.Load)
			{
				RDBIntegrationDefinition.Merge(loadSpan.RDBIntegrationDefinition);
			}
			// States are copied after the flags, so the other span's state wins for every member,
			// including relations that were not merged above.
			Guid.SetState(loadSpan.Guid.State);
			Name.SetState(loadSpan.Name.State);
			InventoryAssetID.SetState(loadSpan.InventoryAssetID.State);
			Manufacturer.SetState(loadSpan.Manufacturer.State);
			Model.SetState(loadSpan.Model.State);
			Location.SetState(loadSpan.Location.State);
			TagNumber.SetState(loadSpan.TagNumber.State);
			SerialNumber.SetState(loadSpan.SerialNumber.State);
			PurchaseDate.SetState(loadSpan.PurchaseDate.State);
			WarrantyEndDate.SetState(loadSpan.WarrantyEndDate.State);
			MaintenanceEndDate.SetState(loadSpan.MaintenanceEndDate.State);
			Comments.SetState(loadSpan.Comments.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			SynchronizationKey.SetState(loadSpan.SynchronizationKey.State);
			UnitCount.SetState(loadSpan.UnitCount.State);
			UnitLabel.SetState(loadSpan.UnitLabel.State);
			ItemCostPrice.SetState(loadSpan.ItemCostPrice.State);
			ItemListPrice.SetState(loadSpan.ItemListPrice.State);
			LowUnitCountNotifSent.SetState(loadSpan.LowUnitCountNotifSent.State);
			Source.SetState(loadSpan.Source.State);
			AssociatedConfigurationItem.SetState(loadSpan.AssociatedConfigurationItem.State);
			Type.SetState(loadSpan.Type.State);
			RDBIntegrationDefinition.SetState(loadSpan.RDBIntegrationDefinition.State);
		}
		#endregion

		/// <summary>
		/// Marks every field and every relation for loading. For the relation spans, this call sets
		/// only their Load flag.
		/// </summary>
		public override void LoadAllProperties()
		{
			Guid.Load = true;
			Name.Load = true;
			InventoryAssetID.Load = true;
			Manufacturer.Load = true;
			Model.Load = true;
			Location.Load = true;
			TagNumber.Load = true;
			SerialNumber.Load = true;
			PurchaseDate.Load = true;
			WarrantyEndDate.Load = true;
			MaintenanceEndDate.Load = true;
			Comments.Load = true;
			PendingDeletion.Load = true;
			SynchronizationKey.Load = true;
			UnitCount.Load = true;
			UnitLabel.Load = true;
			ItemCostPrice.Load = true;
			ItemListPrice.Load = true;
			LowUnitCountNotifSent.Load = true;
			Source.Load = true;
			// Setting Load on each relation goes through its getter, so this call also creates all
			// three relation spans.
			AssociatedConfigurationItem.Load = true;
			Type.Load = true;
			RDBIntegrationDefinition.Load = true;
		}
	}
}
