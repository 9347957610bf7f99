/*
 * Holds the stored settings of a configuration item type and loads them lazily, tracking for each
 * field whether its value is unloaded, loaded or changed. Every value lives in a protected field
 * paired with an entry in a ConfigurationItemTypeLoadSpan. When a getter runs on a persisted
 * instance whose entry is still NotLoaded, it flags that entry and asks
 * ConfigurationItemTypeService.Fill to populate the entity. Setters mark an entry Loaded while
 * IsLoading is true and Dirty otherwise, which is how changed values are told apart from loaded
 * ones. The two related entities, DefaultStatus and DefaultRelationshipImage, share entries of
 * this span and are locked read-only whenever they are attached or created.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// The abstract base class representing records of the ConfigurationItemType entity.
	/// </summary>
	public abstract class ConfigurationItemTypeBase : EntityBase
	{
		#region Private variables

		/// <summary>
		/// Per-field load state for this instance. SetLoadSpan can replace it wholesale with an
		/// object supplied by a caller, in which case both hold the same entries.
		/// </summary>
		private ConfigurationItemTypeLoadSpan loadSpan;

		/// <summary>
		/// String fields start empty rather than null, which matches the setters: they never store
		/// null.
		/// </summary>
		protected string name = string.Empty;

		/// <summary>
		/// Numeric settings start at 0, and a new instance keeps 0 until a setter runs.
		/// </summary>
		protected int warrantyExpirationDays;

		protected string warrantyOtherEmail = string.Empty;

		protected int warrantyDefaultInterval;

		protected int maintenanceExpirationDays;

		protected string maintenanceOtherEmail = string.Empty;

		protected int maintenanceDefaultInterval;

		protected int leaseExpirationDays;

		protected string leaseOtherEmail = string.Empty;

		protected int leaseDefaultInterval;

		/// <summary>
		/// Boolean settings start false.
		/// </summary>
		protected bool pendingDeletion;

		protected int customFieldCollectionIdentifier;

		protected bool associatedItemEnabled;

		protected bool associatedItemRequired;

		protected bool requireWorkHistoryOnSave;

		/// <summary>
		/// Enum settings start at None, so an instance that was never filled or set reports None
		/// for each of them.
		/// </summary>
		protected ConfigurationItemRecipient notifyOnInitialSave = ConfigurationItemRecipient.None;

		protected ConfigurationItemRecipient notifyOnStatusChange = ConfigurationItemRecipient.None;

		protected ConfigurationItemRecipient notifyOnWorkHistoryAdded = ConfigurationItemRecipient.None;

		protected ConfigurationItemTypeOptionalFields optionalFields = ConfigurationItemTypeOptionalFields.None;

		protected ConfigurationItemAssociatedItemTypes availableAssociatedItemTypes = ConfigurationItemAssociatedItemTypes.None;

		protected ConfigurationItemMaintenanceWarrantyRecipient warrantyWhoToNotify = ConfigurationItemMaintenanceWarrantyRecipient.None;

		protected ConfigurationItemMaintenanceWarrantyRecipient maintenanceWhoToNotify = ConfigurationItemMaintenanceWarrantyRecipient.None;

		protected ConfigurationItemMaintenanceWarrantyRecipient leaseWhoToNotify = ConfigurationItemMaintenanceWarrantyRecipient.None;

		/// <summary>
		/// Related entities start null. Their getters replace null with an empty read-only
		/// placeholder instead of returning it.
		/// </summary>
		protected ConfigurationItemStatus defaultStatus;

		protected ConfigurationItemTypeImage defaultRelationshipImage;

		#endregion

		///<summary>
		/// Constructs a new instance of the <see cref="ConfigurationItemType" /> class.
		///</summary>
		public ConfigurationItemTypeBase() : this(0)
		{
		}

		///<summary>
		/// Constructs a new instance of the <see cref="ConfigurationItemType" /> class.
		///</summary>

		public ConfigurationItemTypeBase(int identifier) : this(identifier, null)
		{
		}

		///<summary>
		/// Constructs a new instance of the <see cref="ConfigurationItemType" /> class.
		///</summary>
		///<param name="configurationItemTypeLoadSpan">Determines which variables will be filled.</param>

		public ConfigurationItemTypeBase(int identifier, ConfigurationItemTypeLoadSpan configurationItemTypeLoadSpan) : base(identifier)
		{
			// A missing span is replaced by a fresh one built with false, so the field is never
			// left null for the property accessors.
			if (configurationItemTypeLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemTypeLoadSpan(false);
				// Returns early so the construction below never runs with a null source.
				return;
			}
			// A new span is built from the caller's, so this constructor does not keep the passed
			// object itself, unlike SetLoadSpan.
			this.loadSpan = new ConfigurationItemTypeLoadSpan(configurationItemTypeLoadSpan);
		}

		///<summary>
		/// Gets the loadspan associated with the item. This is used to determine which variables to load. It is also used in the Save() method
		/// to determine what variables to save. Setting this loadspan is advanced behavior and can cause the values of the item to be changed
		/// or not loaded correctly.
		///</summary>
		public ConfigurationItemTypeLoadSpan LoadSpan
		{
			// Creates the span on first read if it is still null. Every property below reads
			// through here, so their later direct uses of the field find it already set.
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new ConfigurationItemTypeLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		///<summary>
		/// Gets or sets the name value.
		///</summary>

		public virtual string Name
		{
			get
			{
				// Lazy loading runs only for an instance that is neither new nor being loaded, and
				// only while this field's entry is NotLoaded. A new instance just returns whatever
				// the field holds, and a read made while IsLoading is true never starts another
				// Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// The Load flag is checked first, so the lazy-load log entry is written only
					// when this field had not already been requested. A field already flagged goes
					// straight to Fill.
					if (!this.LoadSpan.Name.Load)
					{
						LogLazyLoad();
						// Uses the field rather than the property. The LoadSpan read in the
						// condition above has already created the span, so the field is not null
						// here.
						this.loadSpan.Name.Load = true;
					}
					// The cast requires the runtime instance to be a ConfigurationItemType. Fill
					// receives the whole entity, not just this field.
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				// Returns the field after Fill has run, or as it stands when no load was needed.
				return this.name;
			}
			set
			{
				// Runs before any value or state change, so if this call throws, neither the field
				// nor its span entry has been touched.
				this.VerifyIsEditable();
				// Null becomes an empty string and surrounding whitespace is dropped, so "
				// Printer " is stored, and compared below, as "Printer".
				string val = value == null ? string.Empty : value.Trim();
				// An assignment made while IsLoading is true is treated as a value arriving from a
				// load, so the entry becomes Loaded rather than Dirty.
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != val)
				{
					// A NotLoaded entry becomes Dirty even when the value equals the field,
					// because the field never held a loaded value to compare with; otherwise only
					// a real change marks it. For example, loaded "Printer" set to " Printer"
					// trims to "Printer" and leaves the state unchanged. Setting a Dirty field
					// back to its old value does not return it to Loaded.
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = val;
			}
		}

		///<summary>
		/// Gets or sets the warrantyExpirationDays value.
		///</summary>

		public virtual int WarrantyExpirationDays
		{
			get
			{
				// Same lazy-load path as Name. A persisted, non-loading instance with this entry
				// NotLoaded calls Fill before returning, while a new instance returns 0 until set.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.WarrantyExpirationDays.Load)
					{
						LogLazyLoad();
						this.loadSpan.WarrantyExpirationDays.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.warrantyExpirationDays;
			}
			set
			{
				this.VerifyIsEditable();
				// Integers are stored as given, with no range check, so zero and negative values
				// are accepted.
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyExpirationDays.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.NotLoaded || this.warrantyExpirationDays != val)
				{
					// As with Name, a NotLoaded entry becomes Dirty even when the new value equals
					// the current default of 0.
					this.LoadSpan.WarrantyExpirationDays.SetState(LoadSpanState.Dirty);
				}
				this.warrantyExpirationDays = val;
			}
		}

		///<summary>
		/// Gets or sets the warrantyOtherEmail value.
		///</summary>

		public virtual string WarrantyOtherEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.WarrantyOtherEmail.Load)
					{
						LogLazyLoad();
						this.loadSpan.WarrantyOtherEmail.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.warrantyOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();
				// Same normalisation as Name: null and whitespace-only input are both stored as an
				// empty string, so the two cannot be told apart afterwards.
				string val = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.NotLoaded || this.warrantyOtherEmail != val)
				{
					this.LoadSpan.WarrantyOtherEmail.SetState(LoadSpanState.Dirty);
				}
				this.warrantyOtherEmail = val;
			}
		}

		///<summary>
		/// Gets or sets the warrantyDefaultInterval value.
		///</summary>

		public virtual int WarrantyDefaultInterval
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyDefaultInterval.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.WarrantyDefaultInterval.Load)
					{
						LogLazyLoad();
						this.loadSpan.WarrantyDefaultInterval.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.warrantyDefaultInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyDefaultInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyDefaultInterval.State == LoadSpanState.NotLoaded || this.warrantyDefaultInterval != val)
				{
					this.LoadSpan.WarrantyDefaultInterval.SetState(LoadSpanState.Dirty);
				}
				// The field is assigned in every case, including when the entry state was left as
				// it was.
				this.warrantyDefaultInterval = val;
			}
		}

		///<summary>
		/// Gets or sets the maintenanceExpirationDays value.
		///</summary>

		public virtual int MaintenanceExpirationDays
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.MaintenanceExpirationDays.Load)
					{
						LogLazyLoad();
						this.loadSpan.MaintenanceExpirationDays.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.maintenanceExpirationDays;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceExpirationDays.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.NotLoaded || this.maintenanceExpirationDays != val)
				{
					this.LoadSpan.MaintenanceExpirationDays.SetState(LoadSpanState.Dirty);
				}
				this.maintenanceExpirationDays = val;
			}
		}

		///<summary>
		/// Gets or sets the maintenanceOtherEmail value.
		///</summary>

		public virtual string MaintenanceOtherEmail
		{
			get
			{
				// Each property has its own entry, so reading this one still calls Fill if this
				// entry alone is NotLoaded, even after other fields have been loaded.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.MaintenanceOtherEmail.Load)
					{
						LogLazyLoad();
						this.loadSpan.MaintenanceOtherEmail.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.maintenanceOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();
				// Trimmed the same way as WarrantyOtherEmail. The comparison below uses the
				// trimmed value, so adding spaces around an unchanged value leaves the entry as it
				// was.
				string val = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.NotLoaded || this.maintenanceOtherEmail != val)
				{
					this.LoadSpan.MaintenanceOtherEmail.SetState(LoadSpanState.Dirty);
				}
				this.maintenanceOtherEmail = val;
			}
		}

		///<summary>
		/// Gets or sets the maintenanceDefaultInterval value.
		///</summary>

		public virtual int MaintenanceDefaultInterval
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceDefaultInterval.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.MaintenanceDefaultInterval.Load)
					{
						LogLazyLoad();
						this.loadSpan.MaintenanceDefaultInterval.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.maintenanceDefaultInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceDefaultInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceDefaultInterval.State == LoadSpanState.NotLoaded || this.maintenanceDefaultInterval != val)
				{
					this.LoadSpan.MaintenanceDefaultInterval.SetState(LoadSpanState.Dirty);
				}
				this.maintenanceDefaultInterval = val;
			}
		}

		///<summary>
		/// Gets or sets the leaseExpirationDays value.
		///</summary>

		public virtual int LeaseExpirationDays
		{
			get
			{
				// The lease settings follow the same pattern as the warranty and maintenance
				// settings, and each of the three groups has entries of its own in the span.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LeaseExpirationDays.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.LeaseExpirationDays.Load)
					{
						LogLazyLoad();
						this.loadSpan.LeaseExpirationDays.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.leaseExpirationDays;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LeaseExpirationDays.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LeaseExpirationDays.State == LoadSpanState.NotLoaded || this.leaseExpirationDays != val)
				{
					this.LoadSpan.LeaseExpirationDays.SetState(LoadSpanState.Dirty);
				}
				this.leaseExpirationDays = val;
			}
		}

		///<summary>
		/// Gets or sets the leaseOtherEmail value.
		///</summary>

		public virtual string LeaseOtherEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LeaseOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.LeaseOtherEmail.Load)
					{
						LogLazyLoad();
						this.loadSpan.LeaseOtherEmail.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.leaseOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.LeaseOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LeaseOtherEmail.State == LoadSpanState.NotLoaded || this.leaseOtherEmail != val)
				{
					this.LoadSpan.LeaseOtherEmail.SetState(LoadSpanState.Dirty);
				}
				this.leaseOtherEmail = val;
			}
		}

		///<summary>
		/// Gets or sets the leaseDefaultInterval value.
		///</summary>

		public virtual int LeaseDefaultInterval
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LeaseDefaultInterval.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.LeaseDefaultInterval.Load)
					{
						LogLazyLoad();
						this.loadSpan.LeaseDefaultInterval.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.leaseDefaultInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LeaseDefaultInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LeaseDefaultInterval.State == LoadSpanState.NotLoaded || this.leaseDefaultInterval != val)
				{
					this.LoadSpan.LeaseDefaultInterval.SetState(LoadSpanState.Dirty);
				}
				this.leaseDefaultInterval = val;
			}
		}

		///<summary>
		/// Gets or sets the pendingDeletion value.
		///</summary>

		public virtual bool PendingDeletion
		{
			get
			{
				// Reading this flag on a persisted instance can trigger Fill like any other field.
				// The getter itself takes no action based on the flag's value.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.pendingDeletion;
			}
			set
			{
				this.VerifyIsEditable();
				bool val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != val)
				{
					// Boolean entries follow the same rule: setting false on a NotLoaded entry
					// marks it Dirty even though the field already holds false.
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = val;
			}
		}

		///<summary>
		/// Gets or sets the customFieldCollectionIdentifier value.
		///</summary>

		public virtual int CustomFieldCollectionIdentifier
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CustomFieldCollectionIdentifier.Load)
					{
						LogLazyLoad();
						this.loadSpan.CustomFieldCollectionIdentifier.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				// Returns a plain integer. Nothing here loads or checks a collection with this
				// identifier.
				return this.customFieldCollectionIdentifier;
			}
			set
			{
				this.VerifyIsEditable();
				int val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.NotLoaded || this.customFieldCollectionIdentifier != val)
				{
					this.LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Dirty);
				}
				this.customFieldCollectionIdentifier = val;
			}
		}

		///<summary>
		/// Gets or sets the associatedItemEnabled value.
		///</summary>

		public virtual bool AssociatedItemEnabled
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedItemEnabled.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AssociatedItemEnabled.Load)
					{
						LogLazyLoad();
						this.loadSpan.AssociatedItemEnabled.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.associatedItemEnabled;
			}
			set
			{
				this.VerifyIsEditable();
				bool val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedItemEnabled.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedItemEnabled.State == LoadSpanState.NotLoaded || this.associatedItemEnabled != val)
				{
					this.LoadSpan.AssociatedItemEnabled.SetState(LoadSpanState.Dirty);
				}
				this.associatedItemEnabled = val;
			}
		}

		///<summary>
		/// Gets or sets the associatedItemRequired value.
		///</summary>

		public virtual bool AssociatedItemRequired
		{
			get
			{
				// AssociatedItemRequired is stored independently of AssociatedItemEnabled, and
				// this class applies no rule linking the two.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedItemRequired.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AssociatedItemRequired.Load)
					{
						LogLazyLoad();
						this.loadSpan.AssociatedItemRequired.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.associatedItemRequired;
			}
			set
			{
				this.VerifyIsEditable();
				bool val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedItemRequired.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedItemRequired.State == LoadSpanState.NotLoaded || this.associatedItemRequired != val)
				{
					this.LoadSpan.AssociatedItemRequired.SetState(LoadSpanState.Dirty);
				}
				this.associatedItemRequired = val;
			}
		}

		///<summary>
		/// Gets or sets the requireWorkHistoryOnSave value.
		///</summary>

		public virtual bool RequireWorkHistoryOnSave
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RequireWorkHistoryOnSave.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.RequireWorkHistoryOnSave.Load)
					{
						LogLazyLoad();
						this.loadSpan.RequireWorkHistoryOnSave.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.requireWorkHistoryOnSave;
			}
			set
			{
				this.VerifyIsEditable();
				bool val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.RequireWorkHistoryOnSave.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RequireWorkHistoryOnSave.State == LoadSpanState.NotLoaded || this.requireWorkHistoryOnSave != val)
				{
					this.LoadSpan.RequireWorkHistoryOnSave.SetState(LoadSpanState.Dirty);
				}
				this.requireWorkHistoryOnSave = val;
			}
		}

		///<summary>
		/// Gets or sets the notifyOnInitialSave value.
		///</summary>

		public virtual ConfigurationItemRecipient NotifyOnInitialSave
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotifyOnInitialSave.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.NotifyOnInitialSave.Load)
					{
						LogLazyLoad();
						this.loadSpan.NotifyOnInitialSave.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.notifyOnInitialSave;
			}
			set
			{
				this.VerifyIsEditable();
				// Enum values are stored without validation, so a value outside the declared
				// members is kept as given.
				ConfigurationItemRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.NotifyOnInitialSave.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnInitialSave.State == LoadSpanState.NotLoaded || this.notifyOnInitialSave != val)
				{
					this.LoadSpan.NotifyOnInitialSave.SetState(LoadSpanState.Dirty);
				}
				this.notifyOnInitialSave = val;
			}
		}

		///<summary>
		/// Gets or sets the notifyOnStatusChange value.
		///</summary>

		public virtual ConfigurationItemRecipient NotifyOnStatusChange
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotifyOnStatusChange.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.NotifyOnStatusChange.Load)
					{
						LogLazyLoad();
						this.loadSpan.NotifyOnStatusChange.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.notifyOnStatusChange;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.NotifyOnStatusChange.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnStatusChange.State == LoadSpanState.NotLoaded || this.notifyOnStatusChange != val)
				{
					this.LoadSpan.NotifyOnStatusChange.SetState(LoadSpanState.Dirty);
				}
				this.notifyOnStatusChange = val;
			}
		}

		///<summary>
		/// Gets or sets the notifyOnWorkHistoryAdded value.
		///</summary>

		public virtual ConfigurationItemRecipient NotifyOnWorkHistoryAdded
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotifyOnWorkHistoryAdded.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.NotifyOnWorkHistoryAdded.Load)
					{
						LogLazyLoad();
						this.loadSpan.NotifyOnWorkHistoryAdded.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.notifyOnWorkHistoryAdded;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.NotifyOnWorkHistoryAdded.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotifyOnWorkHistoryAdded.State == LoadSpanState.NotLoaded || this.notifyOnWorkHistoryAdded != val)
				{
					this.LoadSpan.NotifyOnWorkHistoryAdded.SetState(LoadSpanState.Dirty);
				}
				this.notifyOnWorkHistoryAdded = val;
			}
		}

		///<summary>
		/// Gets or sets the optionalFields value.
		///</summary>

		public virtual ConfigurationItemTypeOptionalFields OptionalFields
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OptionalFields.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.OptionalFields.Load)
					{
						LogLazyLoad();
						this.loadSpan.OptionalFields.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.optionalFields;
			}
			set
			{
				this.VerifyIsEditable();
				// Compared with != on the whole value, so any difference in the underlying value
				// marks the entry Dirty.
				ConfigurationItemTypeOptionalFields val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.OptionalFields.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OptionalFields.State == LoadSpanState.NotLoaded || this.optionalFields != val)
				{
					this.LoadSpan.OptionalFields.SetState(LoadSpanState.Dirty);
				}
				this.optionalFields = val;
			}
		}

		///<summary>
		/// Gets or sets the availableAssociatedItemTypes value.
		///</summary>

		public virtual ConfigurationItemAssociatedItemTypes AvailableAssociatedItemTypes
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AvailableAssociatedItemTypes.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AvailableAssociatedItemTypes.Load)
					{
						LogLazyLoad();
						this.loadSpan.AvailableAssociatedItemTypes.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.availableAssociatedItemTypes;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemAssociatedItemTypes val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AvailableAssociatedItemTypes.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AvailableAssociatedItemTypes.State == LoadSpanState.NotLoaded || this.availableAssociatedItemTypes != val)
				{
					this.LoadSpan.AvailableAssociatedItemTypes.SetState(LoadSpanState.Dirty);
				}
				this.availableAssociatedItemTypes = val;
			}
		}

		///<summary>
		/// Gets or sets the warrantyWhoToNotify value.
		///</summary>

		public virtual ConfigurationItemMaintenanceWarrantyRecipient WarrantyWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.WarrantyWhoToNotify.Load)
					{
						LogLazyLoad();
						this.loadSpan.WarrantyWhoToNotify.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.warrantyWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				// Warranty, maintenance and lease each have their own recipient setting and span
				// entry, even though all three use the same enum type.
				ConfigurationItemMaintenanceWarrantyRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.NotLoaded || this.warrantyWhoToNotify != val)
				{
					this.LoadSpan.WarrantyWhoToNotify.SetState(LoadSpanState.Dirty);
				}
				this.warrantyWhoToNotify = val;
			}
		}

		///<summary>
		/// Gets or sets the maintenanceWhoToNotify value.
		///</summary>

		public virtual ConfigurationItemMaintenanceWarrantyRecipient MaintenanceWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.MaintenanceWhoToNotify.Load)
					{
						LogLazyLoad();
						this.loadSpan.MaintenanceWhoToNotify.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.maintenanceWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemMaintenanceWarrantyRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.NotLoaded || this.maintenanceWhoToNotify != val)
				{
					this.LoadSpan.MaintenanceWhoToNotify.SetState(LoadSpanState.Dirty);
				}
				this.maintenanceWhoToNotify = val;
			}
		}

		///<summary>
		/// Gets or sets the leaseWhoToNotify value.
		///</summary>

		public virtual ConfigurationItemMaintenanceWarrantyRecipient LeaseWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LeaseWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.LeaseWhoToNotify.Load)
					{
						LogLazyLoad();
						this.loadSpan.LeaseWhoToNotify.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				return this.leaseWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemMaintenanceWarrantyRecipient val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LeaseWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LeaseWhoToNotify.State == LoadSpanState.NotLoaded || this.leaseWhoToNotify != val)
				{
					this.LoadSpan.LeaseWhoToNotify.SetState(LoadSpanState.Dirty);
				}
				this.leaseWhoToNotify = val;
			}
		}

		///<summary>
		/// Gets or sets the ConfigurationItemStatus related to this ConfigurationItemType via the DefaultStatus relationship.
		///</summary>

		public virtual ConfigurationItemStatus DefaultStatus
		{
			get
			{
				// A relationship loads through the same NotLoaded check and Fill call as the
				// scalar fields. Here the Load flag is set through the LoadSpan property rather
				// than the field.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultStatus.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.DefaultStatus.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				// The getter never returns null. A missing status is replaced by a new empty
				// ConfigurationItemStatus, which is kept in the field, so later reads return the
				// same placeholder.
				if (this.defaultStatus == null)
				{
					this.defaultStatus = new ConfigurationItemStatus();
					// Merges the placeholder's own span into this entity's DefaultStatus entry,
					// then attaches that entry to the placeholder, so both objects work from one
					// span.
					this.LoadSpan.DefaultStatus.Merge(this.defaultStatus.LoadSpan);
					this.defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
					// The placeholder is locked, so it cannot be edited through this relationship.
					this.defaultStatus.SetReadOnly();
				}
				return this.defaultStatus;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemStatus val = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded || this.defaultStatus != val)
				{
					this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Dirty);
				}
				// A null value is stored as given, but the next read through the getter replaces
				// it with an empty placeholder.
				this.defaultStatus = val;
				if (this.defaultStatus != null)
				{
					// The span swap is skipped when the assigned object already uses this entity's
					// entry, so reassigning the same object does not merge an entry into itself.
					if (this.defaultStatus.LoadSpan != this.LoadSpan.DefaultStatus)
					{
						this.LoadSpan.DefaultStatus.Merge(this.defaultStatus.LoadSpan);
						this.defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
					}
					// Every non-null status assigned here is locked read-only, including an object
					// the caller passed in, so the caller's own reference becomes read-only too.
					this.defaultStatus.SetReadOnly();
				}
			}
		}

		///<summary>
		/// Gets or sets the ConfigurationItemTypeImage related to this ConfigurationItemType via the DefaultRelationshipImage relationship.
		///</summary>

		public virtual ConfigurationItemTypeImage DefaultRelationshipImage
		{
			get
			{
				// DefaultRelationshipImage repeats the DefaultStatus pattern with
				// ConfigurationItemTypeImage and its own entry in the span.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultRelationshipImage.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.DefaultRelationshipImage.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.DefaultRelationshipImage.Load = true;
					}
					ConfigurationItemTypeService.Fill((ConfigurationItemType)this);
				}
				// This getter also never returns null. The empty image is cached in the field and
				// shares the DefaultRelationshipImage entry.
				if (this.defaultRelationshipImage == null)
				{
					this.defaultRelationshipImage = new ConfigurationItemTypeImage();
					this.LoadSpan.DefaultRelationshipImage.Merge(this.defaultRelationshipImage.LoadSpan);
					this.defaultRelationshipImage.SetLoadSpan(this.LoadSpan.DefaultRelationshipImage);
					this.defaultRelationshipImage.SetReadOnly();
				}
				return this.defaultRelationshipImage;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItemTypeImage val = value;
				if (this.IsLoading)
				{
					// As with DefaultStatus, an assignment made while IsLoading is true marks the
					// entry Loaded, so the relationship does not show as changed.
					this.LoadSpan.DefaultRelationshipImage.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultRelationshipImage.State == LoadSpanState.NotLoaded || this.defaultRelationshipImage != val)
				{
					this.LoadSpan.DefaultRelationshipImage.SetState(LoadSpanState.Dirty);
				}
				this.defaultRelationshipImage = val;
				if (this.defaultRelationshipImage != null)
				{
					if (this.defaultRelationshipImage.LoadSpan != this.LoadSpan.DefaultRelationshipImage)
					{
						this.LoadSpan.DefaultRelationshipImage.Merge(this.defaultRelationshipImage.LoadSpan);
						this.defaultRelationshipImage.SetLoadSpan(this.LoadSpan.DefaultRelationshipImage);
					}
					// Locked after the span swap, so both assignment paths, with or without the
					// swap, end with a read-only image.
					this.defaultRelationshipImage.SetReadOnly();
				}
			}
		}

		///<summary>
		/// Assigns the specified <see cref="ConfigurationItemTypeLoadSpan" /> to the
		/// <see cref="ConfigurationItemType.LoadSpan" /> field.
		///</summary>
		///<param name="loadSpan">The load span to assign to the field.</param>
		///<exception cref="ArgumentNullException">loadSpan is null.</exception>
		internal void SetLoadSpan(ConfigurationItemTypeLoadSpan loadSpan)
		{
			// Null is rejected because the LoadSpan getter would otherwise silently rebuild a
			// blank span, losing every field state held so far.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			// The given object is stored as is, not rebuilt as in the constructor, so the caller
			// and this instance share the same entries.
			this.loadSpan = loadSpan;
		}

		///<summary>
		/// Locks the current instance and any subordinate entities from
		/// any changes to their values.
		///</summary>
		internal override void SetReadOnly()
		{
			// Locks this instance first, then each related entity that has already been created or
			// assigned. A relationship that is still null is skipped, and the placeholder its
			// getter creates later locks itself.
			base.SetReadOnly();
			if (this.defaultStatus != null)
			{
				this.defaultStatus.SetReadOnly();
			}
			if (this.defaultRelationshipImage != null)
			{
				this.defaultRelationshipImage.SetReadOnly();
			}
		}
	}
}
