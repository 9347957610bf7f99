/*
 * Holds the scalar fields of an asset type behind properties that lazy-load on read and track
 * changes on write through a per-property load span. A getter on an entity that is neither loading
 * nor new, whose property state is NotLoaded, sets that property's Load flag (logging a lazy load
 * only when the flag was false) and hands the entity to AssetTypeService.Fill before returning the
 * field. A setter first calls VerifyIsEditable, then marks the property Loaded while the entity is
 * loading, or Dirty when the property was never loaded or the value changed. String setters trim
 * and turn null into an empty string. The span is rebuilt with all flags false if it is null, and
 * SetLoadSpan can replace it.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Every getter casts this to AssetType before calling AssetTypeService.Fill, so a lazy load on
	/// an instance of any other subclass throws InvalidCastException.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("GeneratedCSharpCode", "2.0")]
	public abstract class AssetTypeBase: EntityBase
	{
		/// <summary>
		/// Chains to identifier 0 and, through that, to a fresh span with all flags false.
		/// </summary>
		public AssetTypeBase():
			this(0)
		{
		}
		
		/// <summary>
		/// String fields start empty rather than null, so a new entity's getters, which skip
		/// loading, never return null.
		/// </summary>
		protected string type = string.Empty;

		protected bool isPcAsset;

		protected string scanID = string.Empty;

		protected string scanPassword = string.Empty;

		protected string snmpCommunityString = string.Empty;

		protected int optionalFields;

		protected int customFieldCollectionID;

		protected string warrantyOtherEmail = string.Empty;

		protected string maintenanceOtherEmail = string.Empty;

		protected int defaultWarrantyInterval;

		protected int defaultMaintenanceInterval;

		protected int warrantyExpirationDays;

		protected int maintenanceExpirationDays;

		protected bool trackWarranty;

		protected bool trackMaintenance;

		protected bool pendingDeletion;

		protected bool isInventoryType;

		protected string lowUnitOtherEmail = string.Empty;

		/// <summary>
		/// Starts at zero, so a new entity reports a threshold of 0 until one is assigned or
		/// filled.
		/// </summary>
		protected decimal lowUnitThreshold = 0.00M;

		/// <summary>
		/// Enum fields start at underlying value 0, whatever member that maps to.
		/// </summary>
		protected AssetNotificationRecipient maintenanceWhoToNotify = ((AssetNotificationRecipient)(0));

		protected AssetNotificationRecipient warrantyWhoToNotify = ((AssetNotificationRecipient)(0));

		protected AssetNotificationRecipient lowUnitWhoToNotify = ((AssetNotificationRecipient)(0));

		/// <summary>
		/// Excluded from serialization, so a deserialized entity has no span until the LoadSpan
		/// getter builds an all-false one.
		/// </summary>
		[NonSerialized]
		private AssetTypeLoadSpan loadSpan;

		public AssetTypeBase(int identifier):
			this(identifier, (AssetTypeLoadSpan)null)
		{
		}

		public AssetTypeBase(int identifier, AssetTypeLoadSpan assetTypeLoadSpan):
			base(identifier)
		{
			// A null span gives all flags false. Otherwise a new span is built from the given one
			// instead of keeping the caller's instance, unlike SetLoadSpan, which stores the
			// reference itself.
			if (assetTypeLoadSpan == null)
			{
				this.loadSpan = new AssetTypeLoadSpan(false);
			}
			else
			{
				this.loadSpan = new AssetTypeLoadSpan(assetTypeLoadSpan);
			}
		}

		#region Properties

		/// <summary>
		/// Every property reads its span through here, so the first access also restores a span
		/// lost to serialization.
		/// </summary>
		public AssetTypeLoadSpan LoadSpan
		{
			get
			{
				// If the load span is null, set it to a new load span with all flags set false.
				if (this.loadSpan == null)
				{
					this.loadSpan = new AssetTypeLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		public virtual string Type
		{
			get
			{
				// The condition reads LoadSpan, which makes the loadSpan field non-null before the
				// next lines use the field directly. Example: for a saved entity whose Type state
				// is NotLoaded and whose Load flag is false, the first read logs, sets Load and
				// calls Fill. A later read while the state is still NotLoaded calls Fill again
				// without logging.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Type.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.Type.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				// Returns whatever Fill or an earlier assignment left in the field.
				return this.type;
			}
			set
			{
				// Called before the span or the field is touched, so nothing is modified ahead of
				// the check.
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				// While loading, every assignment marks the property Loaded even if the value is
				// unchanged, so loaded values never count as edits.
				if (this.IsLoading)
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Type.State == LoadSpanState.NotLoaded || this.type != valueAsset)
				{
					this.LoadSpan.Type.SetState(LoadSpanState.Dirty);
				}

				// The field is written after the state check, because that check compares against
				// the old value.
				this.type = valueAsset;
			}
		}

		public virtual bool IsPcAsset
		{
			get
			{
				// Each property keeps its own state and Load flag; this getter sets only
				// IsPcAsset's flag before calling Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsPcAsset.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.IsPcAsset.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsPcAsset.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.isPcAsset;
			}
			set
			{
				this.VerifyIsEditable();

				// Booleans are stored without scrubbing, and the change test is plain equality.
				bool valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.IsPcAsset.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsPcAsset.State == LoadSpanState.NotLoaded || this.isPcAsset != valueAsset)
				{
					this.LoadSpan.IsPcAsset.SetState(LoadSpanState.Dirty);
				}

				this.isPcAsset = valueAsset;
			}
		}

		public virtual string ScanID
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ScanID.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.ScanID.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScanID.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.scanID;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				// Trimming happens before the comparison, so a difference only in surrounding
				// whitespace never makes the property dirty.
				if (this.IsLoading)
				{
					this.LoadSpan.ScanID.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ScanID.State == LoadSpanState.NotLoaded || this.scanID != valueAsset)
				{
					this.LoadSpan.ScanID.SetState(LoadSpanState.Dirty);
				}

				this.scanID = valueAsset;
			}
		}

		public virtual string ScanPassword
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ScanPassword.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.ScanPassword.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScanPassword.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.scanPassword;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.ScanPassword.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ScanPassword.State == LoadSpanState.NotLoaded || this.scanPassword != valueAsset)
				{
					this.LoadSpan.ScanPassword.SetState(LoadSpanState.Dirty);
				}

				// Leading and trailing spaces are removed before storing, so a value that depends
				// on them is not kept as given.
				this.scanPassword = valueAsset;
			}
		}

		public virtual string SnmpCommunityString
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SnmpCommunityString.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.SnmpCommunityString.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SnmpCommunityString.Load = true;
					}

					// A getter never changes the state itself. In this class the state becomes
					// Loaded only through an assignment made while IsLoading is true, so until
					// then each read calls Fill again.
					AssetTypeService.Fill((AssetType)this);
				}

				return this.snmpCommunityString;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.SnmpCommunityString.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SnmpCommunityString.State == LoadSpanState.NotLoaded || this.snmpCommunityString != valueAsset)
				{
					this.LoadSpan.SnmpCommunityString.SetState(LoadSpanState.Dirty);
				}

				this.snmpCommunityString = valueAsset;
			}
		}

		public virtual int OptionalFields
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OptionalFields.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.OptionalFields.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.OptionalFields.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.optionalFields;
			}
			set
			{
				this.VerifyIsEditable();

				// Integers are stored as given with no range check, so zero and negative values
				// are accepted.
				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.OptionalFields.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OptionalFields.State == LoadSpanState.NotLoaded || this.optionalFields != valueAsset)
				{
					this.LoadSpan.OptionalFields.SetState(LoadSpanState.Dirty);
				}

				this.optionalFields = valueAsset;
			}
		}

		public virtual int CustomFieldCollectionID
		{
			get
			{
				// A new entity never triggers Fill, so this returns the field default 0 until a
				// value is assigned.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomFieldCollectionID.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.CustomFieldCollectionID.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomFieldCollectionID.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.customFieldCollectionID;
			}
			set
			{
				this.VerifyIsEditable();

				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.CustomFieldCollectionID.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomFieldCollectionID.State == LoadSpanState.NotLoaded || this.customFieldCollectionID != valueAsset)
				{
					this.LoadSpan.CustomFieldCollectionID.SetState(LoadSpanState.Dirty);
				}

				this.customFieldCollectionID = valueAsset;
			}
		}

		public virtual string WarrantyOtherEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.WarrantyOtherEmail.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WarrantyOtherEmail.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.warrantyOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.NotLoaded || this.warrantyOtherEmail != valueAsset)
				{
					this.LoadSpan.WarrantyOtherEmail.SetState(LoadSpanState.Dirty);
				}

				// No format check is applied, only trimming and the null-to-empty rule.
				this.warrantyOtherEmail = valueAsset;
			}
		}

		public virtual string MaintenanceOtherEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.MaintenanceOtherEmail.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MaintenanceOtherEmail.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.maintenanceOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.NotLoaded || this.maintenanceOtherEmail != valueAsset)
				{
					this.LoadSpan.MaintenanceOtherEmail.SetState(LoadSpanState.Dirty);
				}

				this.maintenanceOtherEmail = valueAsset;
			}
		}

		public virtual int DefaultWarrantyInterval
		{
			get
			{
				// While IsLoading is true the getter returns the field as it stands without
				// calling Fill, so code running during a load can see values not yet set.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultWarrantyInterval.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.DefaultWarrantyInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DefaultWarrantyInterval.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.defaultWarrantyInterval;
			}
			set
			{
				this.VerifyIsEditable();

				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.DefaultWarrantyInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultWarrantyInterval.State == LoadSpanState.NotLoaded || this.defaultWarrantyInterval != valueAsset)
				{
					this.LoadSpan.DefaultWarrantyInterval.SetState(LoadSpanState.Dirty);
				}

				this.defaultWarrantyInterval = valueAsset;
			}
		}

		public virtual int DefaultMaintenanceInterval
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultMaintenanceInterval.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.DefaultMaintenanceInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DefaultMaintenanceInterval.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.defaultMaintenanceInterval;
			}
			set
			{
				this.VerifyIsEditable();

				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.DefaultMaintenanceInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DefaultMaintenanceInterval.State == LoadSpanState.NotLoaded || this.defaultMaintenanceInterval != valueAsset)
				{
					this.LoadSpan.DefaultMaintenanceInterval.SetState(LoadSpanState.Dirty);
				}

				this.defaultMaintenanceInterval = valueAsset;
			}
		}

		public virtual int WarrantyExpirationDays
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.WarrantyExpirationDays.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WarrantyExpirationDays.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.warrantyExpirationDays;
			}
			set
			{
				this.VerifyIsEditable();

				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyExpirationDays.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.NotLoaded || this.warrantyExpirationDays != valueAsset)
				{
					this.LoadSpan.WarrantyExpirationDays.SetState(LoadSpanState.Dirty);
				}

				this.warrantyExpirationDays = valueAsset;
			}
		}

		public virtual int MaintenanceExpirationDays
		{
			get
			{
				// Same read rule as the other properties: no Fill for a loading or new entity, or
				// once the state has left NotLoaded.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.MaintenanceExpirationDays.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MaintenanceExpirationDays.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.maintenanceExpirationDays;
			}
			set
			{
				this.VerifyIsEditable();

				int valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceExpirationDays.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.NotLoaded || this.maintenanceExpirationDays != valueAsset)
				{
					this.LoadSpan.MaintenanceExpirationDays.SetState(LoadSpanState.Dirty);
				}

				this.maintenanceExpirationDays = valueAsset;
			}
		}

		public virtual bool TrackWarranty
		{
			get
			{
				// A Dirty property is not reloaded on read, so an edited value is returned as
				// assigned rather than being replaced by Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TrackWarranty.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.TrackWarranty.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TrackWarranty.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.trackWarranty;
			}
			set
			{
				this.VerifyIsEditable();

				bool valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.TrackWarranty.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TrackWarranty.State == LoadSpanState.NotLoaded || this.trackWarranty != valueAsset)
				{
					this.LoadSpan.TrackWarranty.SetState(LoadSpanState.Dirty);
				}

				this.trackWarranty = valueAsset;
			}
		}

		public virtual bool TrackMaintenance
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TrackMaintenance.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.TrackMaintenance.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TrackMaintenance.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.trackMaintenance;
			}
			set
			{
				this.VerifyIsEditable();

				bool valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.TrackMaintenance.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TrackMaintenance.State == LoadSpanState.NotLoaded || this.trackMaintenance != valueAsset)
				{
					// Once Dirty, a property stays Dirty in this setter even if the original value
					// is assigned back.
					this.LoadSpan.TrackMaintenance.SetState(LoadSpanState.Dirty);
				}

				this.trackMaintenance = valueAsset;
			}
		}

		public virtual bool PendingDeletion
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.PendingDeletion.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.pendingDeletion;
			}
			set
			{
				this.VerifyIsEditable();

				bool valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != valueAsset)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}

				// Only the flag is stored here; nothing in this class acts on it.
				this.pendingDeletion = valueAsset;
			}
		}

		public virtual bool IsInventoryType
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsInventoryType.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.IsInventoryType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsInventoryType.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.isInventoryType;
			}
			set
			{
				this.VerifyIsEditable();

				bool valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.IsInventoryType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsInventoryType.State == LoadSpanState.NotLoaded || this.isInventoryType != valueAsset)
				{
					this.LoadSpan.IsInventoryType.SetState(LoadSpanState.Dirty);
				}

				this.isInventoryType = valueAsset;
			}
		}

		public virtual string LowUnitOtherEmail
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LowUnitOtherEmail.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.LowUnitOtherEmail.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowUnitOtherEmail.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.lowUnitOtherEmail;
			}
			set
			{
				this.VerifyIsEditable();

				// Scrub the value as necessary
				string valueAsset = value == null ? string.Empty : value.Trim();

				if (this.IsLoading)
				{
					this.LoadSpan.LowUnitOtherEmail.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowUnitOtherEmail.State == LoadSpanState.NotLoaded || this.lowUnitOtherEmail != valueAsset)
				{
					this.LoadSpan.LowUnitOtherEmail.SetState(LoadSpanState.Dirty);
				}

				// Same scrubbing as the other address fields: trimmed, with null stored as an
				// empty string.
				this.lowUnitOtherEmail = valueAsset;
			}
		}

		public virtual decimal LowUnitThreshold
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LowUnitThreshold.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.LowUnitThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowUnitThreshold.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.lowUnitThreshold;
			}
			set
			{
				this.VerifyIsEditable();

				decimal valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.LowUnitThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowUnitThreshold.State == LoadSpanState.NotLoaded || this.lowUnitThreshold != valueAsset)
				{
					this.LoadSpan.LowUnitThreshold.SetState(LoadSpanState.Dirty);
				}

				this.lowUnitThreshold = valueAsset;
			}
		}

		public virtual AssetNotificationRecipient MaintenanceWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.MaintenanceWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MaintenanceWhoToNotify.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.maintenanceWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();

				// Enum values are not validated, so any integer cast to AssetNotificationRecipient
				// is stored.
				AssetNotificationRecipient valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.MaintenanceWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.NotLoaded || this.maintenanceWhoToNotify != valueAsset)
				{
					this.LoadSpan.MaintenanceWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.maintenanceWhoToNotify = valueAsset;
			}
		}

		public virtual AssetNotificationRecipient WarrantyWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.WarrantyWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WarrantyWhoToNotify.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.warrantyWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();

				AssetNotificationRecipient valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.WarrantyWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.NotLoaded || this.warrantyWhoToNotify != valueAsset)
				{
					this.LoadSpan.WarrantyWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.warrantyWhoToNotify = valueAsset;
			}
		}

		public virtual AssetNotificationRecipient LowUnitWhoToNotify
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LowUnitWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if (!loadSpan.LowUnitWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowUnitWhoToNotify.Load = true;
					}

					AssetTypeService.Fill((AssetType)this);
				}

				return this.lowUnitWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();

				AssetNotificationRecipient valueAsset = value;

				if (this.IsLoading)
				{
					this.LoadSpan.LowUnitWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowUnitWhoToNotify.State == LoadSpanState.NotLoaded || this.lowUnitWhoToNotify != valueAsset)
				{
					// A change marks only this property Dirty; the other recipient properties keep
					// their own states.
					this.LoadSpan.LowUnitWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.lowUnitWhoToNotify = valueAsset;
			}
		}


		#endregion

		/// <summary>
		/// Unlike the constructor, this stores the given span itself, so later state changes on
		/// this entity also show through the caller's reference. Null is rejected with
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(AssetTypeLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Adds nothing here; AssetType's override carries read-only state on to its
		/// custom-notification collection.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
