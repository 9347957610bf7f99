/*
 * Keeps an asset's stored values behind properties that load themselves on demand and track their
 * own changes. Each getter, unless the entity is loading or new, checks that property's entry in
 * an AssetLoadSpan. If the entry is Empty, it sets the entry's Load flag (logging a lazy load if
 * the flag was not already set) and passes the whole entity to AssetService.Fill. Each setter
 * calls VerifyIsEditable first, then marks the entry Loaded during loading, or Dirty when the
 * entry was Empty or the value differs, and then stores the value. Related entities share their
 * span entry with this entity's span and are kept read-only, and SetReadOnly passes down to them.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Getters pass this instance to AssetService.Fill as (Asset)this, so any concrete subclass
	/// must also be an Asset, or the cast throws InvalidCastException on the first lazy load.
	/// </summary>
	public abstract class AssetBase : EntityBase
	{
		/// <summary>
		/// These defaults are what a new entity's getters return, because new entities never reach
		/// Fill; Guid.Empty and the empty strings stand until a setter or a load replaces them.
		/// </summary>
		protected System.Guid		guid		= System.Guid.Empty;
		protected string			name		= string.Empty;
		/// <summary>
		/// Starts at 0 as an int field, and only a setter or a fill changes it.
		/// </summary>
		protected int 				inventoryAssetID;
		protected string			manufacturer		= string.Empty;
		protected string			model		= string.Empty;
		protected string			location		= string.Empty;
		protected string			tagNumber		= string.Empty;
		protected string			serialNumber		= string.Empty;
		/// <summary>
		/// DateTime.MinValue is the starting value for all three date fields, and it is returned as
		/// is for a new entity.
		/// </summary>
		protected System.DateTime	purchaseDate		= System.DateTime.MinValue;
		protected System.DateTime	warrantyEndDate		= System.DateTime.MinValue;
		protected System.DateTime	maintenanceEndDate		= System.DateTime.MinValue;
		protected string			comments		= string.Empty;
		/// <summary>
		/// Starts false, like lowUnitCountNotifSent further down.
		/// </summary>
		protected bool 				pendingDeletion;
		protected string			synchronizationKey		= string.Empty;
		/// <summary>
		/// Decimal keeps its scale, so 0.00m has two decimal places and prints as "0.00", not "0";
		/// both prices start the same way.
		/// </summary>
		protected decimal			unitCount		= 0.00m;
		protected string			unitLabel		= string.Empty;
		protected decimal			itemCostPrice		= 0.00m;
		protected decimal			itemListPrice		= 0.00m;
		protected bool 				lowUnitCountNotifSent;
		/// <summary>
		/// AssetSource.Null is the starting value for a new asset, and the Source getter returns it
		/// before any load.
		/// </summary>
		protected AssetSource 		source 				= AssetSource.Null;
		/// <summary>
		/// The three related objects start as null; their getters replace a null with a fresh
		/// read-only instance linked to this entity's load span, so callers never receive null from
		/// them.
		/// </summary>
		protected ConfigurationItem associatedConfigurationItem;
		protected AssetType type;
		protected AssetRDBIntegrationDefinition rDBIntegrationDefinition;
		/// <summary>
		/// This field contains the class' load span.  It describes whether or not each field has been set.
		/// </summary>
		private AssetLoadSpan loadSpan 	= null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AssetBase() : this(0)   
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		public AssetBase(int identifier) : this(identifier, null)
		{}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AssetBase(int identifier, AssetLoadSpan assetLoadSpan) : base(identifier)
		{
			// With no span given, a span is built with the argument false, so every field starts
			// from that span's default states.
			if (assetLoadSpan == null)
            {
				this.loadSpan = new AssetLoadSpan(false);
				return;
			}
			
			// A given span is not stored directly; a new AssetLoadSpan is built from it, unlike
			// SetLoadSpan below, which keeps the reference it is handed.
			this.loadSpan = new AssetLoadSpan(assetLoadSpan);
		}
		
		/// <summary>
		/// If the field is null, it is filled with a span built with false before returning, so
		/// this property never returns null and the getters below can use it without checks.
		/// </summary>
		public AssetLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new AssetLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		public virtual System.Guid Guid
		{
			get
            {
				// During loading, reads must not start another Fill, so they return the raw field;
				// a new entity also skips the fetch and returns its default or assigned value.
				if (!this.IsLoading && !this.IsNew)
				{
					// Only an Empty entry triggers Fill; once the entry is Loaded or Dirty, the
					// getter returns the field without going back to the service.
					if (this.LoadSpan.Guid.State == LoadSpanState.Empty)
					{
						// The Load flag both requests this field from Fill and ensures LogLazyLoad
						// runs only while the flag is still unset, so repeated reads of one field
						// log just once.
						if (!this.LoadSpan.Guid.Load)
						{
							this.LogLazyLoad();
							// The field is used directly here because the LoadSpan call above has
							// already made sure it is not null.
							this.loadSpan.Guid.Load = true;
						}
						// Fill receives the whole entity, not just this field; if Fill leaves the
						// entry Empty, every later read calls Fill again.
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.guid;
			}
			set
			{
				this.VerifyIsEditable();
				// Despite its name, originalValue holds the incoming value, not the value being
				// replaced.
				System.Guid originalValue = value;
				// Values written while loading count as loaded from storage, so they are marked
				// Loaded and never Dirty.
				if (this.IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Guid.State == LoadSpanState.Empty) || (!Object.Equals((object) this.guid, originalValue)))
				{
					// Dirty is set when the entry was Empty even if the value matches, for example
					// assigning Guid.Empty to an unloaded entry; a Loaded entry given an equal
					// value keeps its state, and a Dirty entry stays Dirty.
					this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				// The field is written on every path, including the loading path and the path
				// where the value is unchanged.
				this.guid = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Name", true, false, false, false, 1)]
		public virtual string Name
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Name.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Name.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Name.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.name;
			}
			set
			{
				this.VerifyIsEditable();
				// Null becomes an empty string and other values are trimmed before the comparison,
				// so assigning "  Pump " to a loaded "Pump" leaves the state Loaded and stores
				// "Pump".
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Name.State == LoadSpanState.Empty) || (!Object.Equals((object) this.name, originalValue)))
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = originalValue;
			}
		}
		
		public virtual int InventoryAssetID
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.InventoryAssetID.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.InventoryAssetID.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.InventoryAssetID.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.inventoryAssetID;
			}
			set
			{
				this.VerifyIsEditable();
				// Object.Equals boxes both ints and compares their values, so assigning 5 over a
				// loaded 5 does not mark the entry Dirty.
				int originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.InventoryAssetID.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.InventoryAssetID.State == LoadSpanState.Empty) || (!Object.Equals((object) this.inventoryAssetID, originalValue)))
				{
					this.LoadSpan.InventoryAssetID.SetState(LoadSpanState.Dirty);
				}
				this.inventoryAssetID = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Manufacturer", true, false, false, false, 15)]
		public virtual string Manufacturer
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Manufacturer.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Manufacturer.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Manufacturer.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.manufacturer;
			}
			set
			{
				this.VerifyIsEditable();
				// The same trimming applies to Manufacturer, Model, Location, TagNumber,
				// SerialNumber, Comments, SynchronizationKey and UnitLabel, so none of them can
				// hold null or leading or trailing spaces.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.Manufacturer.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Manufacturer.State == LoadSpanState.Empty) || (!Object.Equals((object) this.manufacturer, originalValue)))
				{
					this.LoadSpan.Manufacturer.SetState(LoadSpanState.Dirty);
				}
				this.manufacturer = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Model", true, false, false, false, 10)]
		public virtual string Model
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Model.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Model.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Model.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.model;
			}
			set
			{
				this.VerifyIsEditable();
				// A value that trims to the current text counts as unchanged here as well.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.Model.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Model.State == LoadSpanState.Empty) || (!Object.Equals((object) this.model, originalValue)))
				{
					this.LoadSpan.Model.SetState(LoadSpanState.Dirty);
				}
				this.model = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Location", true, false, false, false, 30)]
		public virtual string Location
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Location.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Location.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Location.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.location;
			}
			set
			{
				this.VerifyIsEditable();
				// Whitespace-only input is stored as an empty string once trimmed.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.Location.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Location.State == LoadSpanState.Empty) || (!Object.Equals((object) this.location, originalValue)))
				{
					this.LoadSpan.Location.SetState(LoadSpanState.Dirty);
				}
				this.location = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Tag Number", true, false, false, false, 20)]
		public virtual string TagNumber
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.TagNumber.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.TagNumber.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.TagNumber.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.tagNumber;
			}
			set
			{
				this.VerifyIsEditable();
				// Trimming happens before the Dirty check, so extra spaces alone never make the
				// entry Dirty.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.TagNumber.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.TagNumber.State == LoadSpanState.Empty) || (!Object.Equals((object) this.tagNumber, originalValue)))
				{
					this.LoadSpan.TagNumber.SetState(LoadSpanState.Dirty);
				}
				this.tagNumber = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Serial Number", true, false, false, false, 25)]
		public virtual string SerialNumber
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.SerialNumber.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.SerialNumber.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.SerialNumber.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.serialNumber;
			}
			set
			{
				this.VerifyIsEditable();
				// Null assigned here is stored as an empty string, so readers never receive null
				// from this property.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.SerialNumber.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.SerialNumber.State == LoadSpanState.Empty) || (!Object.Equals((object) this.serialNumber, originalValue)))
				{
					this.LoadSpan.SerialNumber.SetState(LoadSpanState.Dirty);
				}
				this.serialNumber = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Purchase Date", true, true, false, false, 35)]
		public virtual System.DateTime PurchaseDate
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.PurchaseDate.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.PurchaseDate.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.PurchaseDate.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.purchaseDate;
			}
			set
			{
				this.VerifyIsEditable();
				// DateTime equality compares only ticks, so assigning the same instant with a
				// different DateTimeKind over a loaded value does not mark it Dirty, but the new
				// Kind is still stored.
				System.DateTime originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PurchaseDate.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.PurchaseDate.State == LoadSpanState.Empty) || (!Object.Equals((object) this.purchaseDate, originalValue)))
				{
					this.LoadSpan.PurchaseDate.SetState(LoadSpanState.Dirty);
				}
				this.purchaseDate = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Warranty Expiration Date", true, true, false, false, 45)]
		public virtual System.DateTime WarrantyEndDate
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.WarrantyEndDate.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.WarrantyEndDate.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.WarrantyEndDate.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.warrantyEndDate;
			}
			set
			{
				this.VerifyIsEditable();
				// This property follows the same tick comparison as PurchaseDate.
				System.DateTime originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyEndDate.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.WarrantyEndDate.State == LoadSpanState.Empty) || (!Object.Equals((object) this.warrantyEndDate, originalValue)))
				{
					this.LoadSpan.WarrantyEndDate.SetState(LoadSpanState.Dirty);
				}
				this.warrantyEndDate = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Maintenance Expiration Date", true, true, false, false, 40)]
		public virtual System.DateTime MaintenanceEndDate
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.MaintenanceEndDate.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.MaintenanceEndDate.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.maintenanceEndDate;
			}
			set
			{
				this.VerifyIsEditable();
				// This one does too; the MinValue default stays until a load or a set replaces it.
				System.DateTime originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceEndDate.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Empty) || (!Object.Equals((object) this.maintenanceEndDate, originalValue)))
				{
					this.LoadSpan.MaintenanceEndDate.SetState(LoadSpanState.Dirty);
				}
				this.maintenanceEndDate = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Comments", true, false, false, false, 50)]
		public virtual string Comments
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Comments.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Comments.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Comments.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.comments;
			}
			set
			{
				this.VerifyIsEditable();
				// Comments is trimmed like the other text fields, so text with surrounding blank
				// lines loses them.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Comments.State == LoadSpanState.Empty) || (!Object.Equals((object) this.comments, originalValue)))
				{
					this.LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}
				this.comments = originalValue;
			}
		}
		
		public virtual bool PendingDeletion
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.PendingDeletion.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.PendingDeletion.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.PendingDeletion.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.pendingDeletion;
			}
			set
			{
				this.VerifyIsEditable();
				// Boolean values compare by value, so setting false over a loaded false leaves the
				// state alone.
				bool originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.PendingDeletion.State == LoadSpanState.Empty) || (!Object.Equals((object) this.pendingDeletion, originalValue)))
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = originalValue;
			}
		}
		
		public virtual string SynchronizationKey
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.SynchronizationKey.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.SynchronizationKey.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.SynchronizationKey.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.synchronizationKey;
			}
			set
			{
				this.VerifyIsEditable();
				// The key is trimmed like the other text fields before it is compared and stored.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.SynchronizationKey.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.SynchronizationKey.State == LoadSpanState.Empty) || (!Object.Equals((object) this.synchronizationKey, originalValue)))
				{
					this.LoadSpan.SynchronizationKey.SetState(LoadSpanState.Dirty);
				}
				this.synchronizationKey = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Unit Count", false, false, false, false, 85)]
		public virtual decimal UnitCount
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.UnitCount.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.UnitCount.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.UnitCount.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.unitCount;
			}
			set
			{
				this.VerifyIsEditable();
				// Decimal equality ignores scale, so 1.00m over a loaded 1.0m counts as unchanged
				// and the entry stays Loaded, though the field now holds the two-decimal form.
				decimal originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.UnitCount.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.UnitCount.State == LoadSpanState.Empty) || (!Object.Equals((object) this.unitCount, originalValue)))
				{
					this.LoadSpan.UnitCount.SetState(LoadSpanState.Dirty);
				}
				this.unitCount = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Unit Label", false, false, false, false, 86)]
		public virtual string UnitLabel
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.UnitLabel.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.UnitLabel.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.UnitLabel.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.unitLabel;
			}
			set
			{
				this.VerifyIsEditable();
				// UnitLabel becomes an empty string when null is passed in.
				string originalValue = (value == null ? string.Empty : value.Trim());
				if (this.IsLoading)
				{
					this.LoadSpan.UnitLabel.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.UnitLabel.State == LoadSpanState.Empty) || (!Object.Equals((object) this.unitLabel, originalValue)))
				{
					this.LoadSpan.UnitLabel.SetState(LoadSpanState.Dirty);
				}
				this.unitLabel = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Unit Cost", false, false, false, false, 87)]
		public virtual decimal ItemCostPrice
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.ItemCostPrice.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.ItemCostPrice.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.ItemCostPrice.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.itemCostPrice;
			}
			set
			{
				this.VerifyIsEditable();
				// Same scale-insensitive comparison as UnitCount: 12.5m and 12.50m are equal here.
				decimal originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ItemCostPrice.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ItemCostPrice.State == LoadSpanState.Empty) || (!Object.Equals((object) this.itemCostPrice, originalValue)))
				{
					this.LoadSpan.ItemCostPrice.SetState(LoadSpanState.Dirty);
				}
				this.itemCostPrice = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Unit List Price", false, false, false, false, 88)]
		public virtual decimal ItemListPrice
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.ItemListPrice.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.ItemListPrice.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.ItemListPrice.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.itemListPrice;
			}
			set
			{
				this.VerifyIsEditable();
				// The list price is compared like the cost price; only a change in numeric value
				// makes the entry Dirty.
				decimal originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ItemListPrice.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ItemListPrice.State == LoadSpanState.Empty) || (!Object.Equals((object) this.itemListPrice, originalValue)))
				{
					this.LoadSpan.ItemListPrice.SetState(LoadSpanState.Dirty);
				}
				this.itemListPrice = originalValue;
			}
		}
		
		public virtual bool LowUnitCountNotifSent
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.LowUnitCountNotifSent.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.LowUnitCountNotifSent.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.LowUnitCountNotifSent.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.lowUnitCountNotifSent;
			}
			set
			{
				this.VerifyIsEditable();
                // The flag is tracked like the other boolean, with no extra logic tied to
                // UnitCount.
                bool originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LowUnitCountNotifSent.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.LowUnitCountNotifSent.State == LoadSpanState.Empty) || (!Object.Equals((object) this.lowUnitCountNotifSent, originalValue)))
				{
					this.LoadSpan.LowUnitCountNotifSent.SetState(LoadSpanState.Dirty);
				}
				this.lowUnitCountNotifSent = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Source", true, false, 65)]
		public virtual AssetSource Source
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Source.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Source.Load)
						{
							this.LogLazyLoad();
							this.loadSpan.Source.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				return this.source;
			}
			set
			{
				this.VerifyIsEditable();
				// Enum values compare by their underlying value, so reassigning the current
				// AssetSource changes nothing on a Loaded entry.
				AssetSource originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Source.State == LoadSpanState.Empty) || (!Object.Equals((object) this.source, originalValue)))
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Dirty);
				}
				this.source = originalValue;
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Associated Configuration Item", false, false, 80)]
		public virtual ConfigurationItem AssociatedConfigurationItem
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.AssociatedConfigurationItem.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.AssociatedConfigurationItem.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				// After the optional Fill, a still-null reference is replaced by a placeholder:
				// its own span is merged into this entity's entry, the entry becomes its span, and
				// it is made read-only.
				if (this.associatedConfigurationItem == null)
                {
					this.associatedConfigurationItem = new ConfigurationItem();
					// The merge comes before SetLoadSpan because SetLoadSpan swaps out the
					// placeholder's span; merging afterwards would merge the shared entry into
					// itself.
					this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
					// After this call, the child and this entity hold the same span object, so a
					// state change seen through either one is seen through both.
					this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
					this.associatedConfigurationItem.SetReadOnly();
				}
				return this.associatedConfigurationItem;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItem originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Empty) || (!object.ReferenceEquals(this.associatedConfigurationItem, originalValue)))
				{
					// Related objects are compared by reference, so a different instance with
					// identical contents still marks the entry Dirty.
					this.LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				// Null may be stored; the getter later turns a stored null into a fresh
				// placeholder instead of returning it.
				this.associatedConfigurationItem = originalValue;
				if (this.associatedConfigurationItem != null)
                {
					// Relinking is skipped when the object already uses this entry, which avoids
					// merging the entry into itself on repeated assignment of the same instance.
					if (!object.ReferenceEquals(this.associatedConfigurationItem.LoadSpan, this.LoadSpan.AssociatedConfigurationItem))
                    {
						this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
						this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
					}
					// The assigned object is made read-only whether or not it was relinked, so
					// edits to it through this asset are rejected by its own VerifyIsEditable.
					this.associatedConfigurationItem.SetReadOnly();
				}
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("Type", true, false, 5)]
		public virtual AssetType Type
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.Type.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.Type.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.Type.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				// The Type getter builds the same read-only placeholder as the configuration item
				// getter when the field is still null after loading.
				if (this.type == null)
                {
					this.type = new AssetType();
					this.LoadSpan.Type.Merge(this.type.LoadSpan);
					this.type.SetLoadSpan(this.LoadSpan.Type);
					this.type.SetReadOnly();
				}
				return this.type;
			}
			set
			{
				this.VerifyIsEditable();
				AssetType originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Type.State == LoadSpanState.Empty) || (!object.ReferenceEquals(this.type, originalValue)))
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Dirty);
				}
				this.type = originalValue;
				if (this.type != null)
                {
					// An AssetType already sharing this entry is not merged again.
					if (!object.ReferenceEquals(this.type.LoadSpan, this.LoadSpan.Type))
                    {
						this.LoadSpan.Type.Merge(this.type.LoadSpan);
						this.type.SetLoadSpan(this.LoadSpan.Type);
					}
					this.type.SetReadOnly();
				}
			}
		}
		
		[Fenvolia.cSupport.Services.Auditable("RDB Integration Source Definition", true, false, 70)]
		public virtual AssetRDBIntegrationDefinition RDBIntegrationDefinition
		{
			get
            {
				if (!this.IsLoading && !this.IsNew)
				{
					if (this.LoadSpan.RDBIntegrationDefinition.State == LoadSpanState.Empty)
					{
						if (!this.LoadSpan.RDBIntegrationDefinition.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.RDBIntegrationDefinition.Load = true;
						}
						Fenvolia.cSupport.Services.AssetService.Fill((Asset)this);
					}
				}
				// The integration definition follows the same placeholder path, so this getter
				// also never returns null.
				if (this.rDBIntegrationDefinition == null)
                {
					this.rDBIntegrationDefinition = new AssetRDBIntegrationDefinition();
					this.LoadSpan.RDBIntegrationDefinition.Merge(this.rDBIntegrationDefinition.LoadSpan);
					this.rDBIntegrationDefinition.SetLoadSpan(this.LoadSpan.RDBIntegrationDefinition);
					this.rDBIntegrationDefinition.SetReadOnly();
				}
				return this.rDBIntegrationDefinition;
			}
			set
			{
				this.VerifyIsEditable();
				AssetRDBIntegrationDefinition originalValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.RDBIntegrationDefinition.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.RDBIntegrationDefinition.State == LoadSpanState.Empty) || (!object.ReferenceEquals(this.rDBIntegrationDefinition, originalValue)))
				{
					this.LoadSpan.RDBIntegrationDefinition.SetState(LoadSpanState.Dirty);
				}
				this.rDBIntegrationDefinition = originalValue;
				// After a non-null assignment, the definition shares this entity's span entry and
				// is read-only.
				if (this.rDBIntegrationDefinition != null)
                {
					if (!object.ReferenceEquals(this.rDBIntegrationDefinition.LoadSpan, this.LoadSpan.RDBIntegrationDefinition))
                    {
						this.LoadSpan.RDBIntegrationDefinition.Merge(this.rDBIntegrationDefinition.LoadSpan);
						this.rDBIntegrationDefinition.SetLoadSpan(this.LoadSpan.RDBIntegrationDefinition);
					}
					this.rDBIntegrationDefinition.SetReadOnly();
				}
			}
		}
		
        /// <summary>
        /// Sets the load span to the user-provided load span instance.
        /// </summary>
        /// <param name="loadSpan"></param>
		internal void SetLoadSpan(AssetLoadSpan loadSpan)
        {
			// Null is refused here because the LoadSpan property and the related getters would
			// otherwise rebuild or lose the shared state.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			// The given instance is kept as is and not rebuilt, which is what lets a parent entity
			// share one of its own span entries with this object.
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// The base class is locked first, then each related object already present; null
		/// references are skipped, and placeholders made later by the getters are locked when they
		/// are created.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.associatedConfigurationItem != null)
			{
				this.associatedConfigurationItem.SetReadOnly();
			}
			if (this.type != null)
			{
				this.type.SetReadOnly();
			}
			if (this.rDBIntegrationDefinition != null)
			{
				this.rDBIntegrationDefinition.SetReadOnly();
			}
		}
	}
}
