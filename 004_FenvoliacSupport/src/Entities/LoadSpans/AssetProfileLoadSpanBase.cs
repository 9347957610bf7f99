/*
 * Records, for one AssetProfile load, which of its 31 scalar values and which of its two related
 * spans, Type and Owner, are selected for loading, along with each member's LoadSpanState. Every
 * member lives in a field that stays null until its getter first runs, so any read, including the
 * scans and copies below, may build members on the span being read. The copy constructor carries
 * over the selection flags, Merge unions another span's flags into this one and then passes across
 * its states, and LoadAllProperties selects everything. LoadProperties and IsBaseDirty each answer
 * an any-of question across all 33 members, and the empty AssetProfileLoadSpan partial declared
 * first here is the concrete class built on this base.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using Fenvolia.Data;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public partial class AssetProfileLoadSpan
	{
	}
}
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Load Span for AssetProfile
	/// </summary>
	public abstract partial class AssetProfileLoadSpanBase : LoadSpanBase
	{
		#region Properties

		/// <summary>
		/// ProfileName binding
		/// </summary>
		private LoadSpanProperty profileName;
		/// <summary>
		/// ProfileDescription binding
		/// </summary>
		private LoadSpanProperty profileDescription;
		/// <summary>
		/// AssetName binding
		/// </summary>
		private LoadSpanProperty assetName;
		/// <summary>
		/// AssetNamePrompt binding
		/// </summary>
		private LoadSpanProperty assetNamePrompt;
		/// <summary>
		/// OwnerPrompt binding
		/// </summary>
		private LoadSpanProperty ownerPrompt;
		/// <summary>
		/// Manufacturer binding
		/// </summary>
		private LoadSpanProperty manufacturer;
		/// <summary>
		/// ManufacturerPrompt binding
		/// </summary>
		private LoadSpanProperty manufacturerPrompt;
		/// <summary>
		/// Model binding
		/// </summary>
		private LoadSpanProperty model;
		/// <summary>
		/// ModelPrompt binding
		/// </summary>
		private LoadSpanProperty modelPrompt;
		/// <summary>
		/// Location binding
		/// </summary>
		private LoadSpanProperty location;
		/// <summary>
		/// LocationPrompt binding
		/// </summary>
		private LoadSpanProperty locationPrompt;
		/// <summary>
		/// TagNumber binding
		/// </summary>
		private LoadSpanProperty tagNumber;
		/// <summary>
		/// TagNumberPrompt binding
		/// </summary>
		private LoadSpanProperty tagNumberPrompt;
		/// <summary>
		/// SerialNumber binding
		/// </summary>
		private LoadSpanProperty serialNumber;
		/// <summary>
		/// SerialNumberPrompt binding
		/// </summary>
		private LoadSpanProperty serialNumberPrompt;
		/// <summary>
		/// PurchaseDate binding
		/// </summary>
		private LoadSpanProperty purchaseDate;
		/// <summary>
		/// PurchaseDatePrompt binding
		/// </summary>
		private LoadSpanProperty purchaseDatePrompt;
		/// <summary>
		/// WarrantyEndDate binding
		/// </summary>
		private LoadSpanProperty warrantyEndDate;
		/// <summary>
		/// WarrantyEndDatePrompt binding
		/// </summary>
		private LoadSpanProperty warrantyEndDatePrompt;
		/// <summary>
		/// MaintenanceEndDate binding
		/// </summary>
		private LoadSpanProperty maintenanceEndDate;
		/// <summary>
		/// MaintenanceEndDatePrompt binding
		/// </summary>
		private LoadSpanProperty maintenanceEndDatePrompt;
		/// <summary>
		/// Comments binding
		/// </summary>
		private LoadSpanProperty comments;
		/// <summary>
		/// CommentsPrompt binding
		/// </summary>
		private LoadSpanProperty commentsPrompt;
		/// <summary>
		/// UnitCount binding
		/// </summary>
		private LoadSpanProperty unitCount;
		/// <summary>
		/// UnitLabel binding
		/// </summary>
		private LoadSpanProperty unitLabel;
		/// <summary>
		/// ItemCostPrice binding
		/// </summary>
		private LoadSpanProperty itemCostPrice;
		/// <summary>
		/// ItemListPrice binding
		/// </summary>
		private LoadSpanProperty itemListPrice;
		/// <summary>
		/// UnitCountPrompt binding
		/// </summary>
		private LoadSpanProperty unitCountPrompt;
		/// <summary>
		/// UnitLabelPrompt binding
		/// </summary>
		private LoadSpanProperty unitLabelPrompt;
		/// <summary>
		/// ItemCostPricePrompt binding
		/// </summary>
		private LoadSpanProperty itemCostPricePrompt;
		/// <summary>
		/// ItemListPricePrompt binding
		/// </summary>
		private LoadSpanProperty itemListPricePrompt;
		/// <summary>
		/// Type binding
		/// </summary>
		private AssetTypeLoadSpan type;
		/// <summary>
		/// Owner binding
		/// </summary>
		private CustomerLoadSpan owner;
		#endregion

		#region Constructors

		/// <summary>
		/// Clone AssetProfileLoadSpan
		/// </summary>
		protected AssetProfileLoadSpanBase(AssetProfileLoadSpanBase loadSpan) : this(false, null)
		{
			// Copy all bound properties
			this.Load = loadSpan.Load;
			// The chained this(false, null) builds the copy with nothing preselected and no
			// instantiating span, and the span's own Load flag is copied just above. This line and
			// the thirty after it copy only each scalar property's Load flag, not its State.
			// Reading loadSpan.ProfileName through its getter also creates that property on the
			// source if it had none, so cloning can add members to the span being cloned.
			this.ProfileName.Load = loadSpan.ProfileName.Load;
			this.ProfileDescription.Load = loadSpan.ProfileDescription.Load;
			this.AssetName.Load = loadSpan.AssetName.Load;
			this.AssetNamePrompt.Load = loadSpan.AssetNamePrompt.Load;
			this.OwnerPrompt.Load = loadSpan.OwnerPrompt.Load;
			this.Manufacturer.Load = loadSpan.Manufacturer.Load;
			this.ManufacturerPrompt.Load = loadSpan.ManufacturerPrompt.Load;
			this.Model.Load = loadSpan.Model.Load;
			this.ModelPrompt.Load = loadSpan.ModelPrompt.Load;
			this.Location.Load = loadSpan.Location.Load;
			this.LocationPrompt.Load = loadSpan.LocationPrompt.Load;
			this.TagNumber.Load = loadSpan.TagNumber.Load;
			this.TagNumberPrompt.Load = loadSpan.TagNumberPrompt.Load;
			this.SerialNumber.Load = loadSpan.SerialNumber.Load;
			this.SerialNumberPrompt.Load = loadSpan.SerialNumberPrompt.Load;
			this.PurchaseDate.Load = loadSpan.PurchaseDate.Load;
			this.PurchaseDatePrompt.Load = loadSpan.PurchaseDatePrompt.Load;
			this.WarrantyEndDate.Load = loadSpan.WarrantyEndDate.Load;
			this.WarrantyEndDatePrompt.Load = loadSpan.WarrantyEndDatePrompt.Load;
			this.MaintenanceEndDate.Load = loadSpan.MaintenanceEndDate.Load;
			this.MaintenanceEndDatePrompt.Load = loadSpan.MaintenanceEndDatePrompt.Load;
			this.Comments.Load = loadSpan.Comments.Load;
			this.CommentsPrompt.Load = loadSpan.CommentsPrompt.Load;
			// The four unit and price values are copied before their four prompts, matching the
			// field order. The order has no effect, because each line touches a different
			// property.
			this.UnitCount.Load = loadSpan.UnitCount.Load;
			this.UnitLabel.Load = loadSpan.UnitLabel.Load;
			this.ItemCostPrice.Load = loadSpan.ItemCostPrice.Load;
			this.ItemListPrice.Load = loadSpan.ItemListPrice.Load;
			this.UnitCountPrompt.Load = loadSpan.UnitCountPrompt.Load;
			this.UnitLabelPrompt.Load = loadSpan.UnitLabelPrompt.Load;
			this.ItemCostPricePrompt.Load = loadSpan.ItemCostPricePrompt.Load;
			this.ItemListPricePrompt.Load = loadSpan.ItemListPricePrompt.Load;
			// Copy load spans
			if (loadSpan.Type.Load)
			{
				// A child span is copied only when the source selects it. The copy is made with
				// the AssetTypeLoadSpan copy constructor and not through the Type getter, so the
				// (false, this) constructor used there is not called. When the flag is false the
				// field stays null, and a later read of Type builds a fresh, unselected child.
				type = new AssetTypeLoadSpan(loadSpan.Type);
			}
			// Testing loadSpan.Owner.Load runs the source's Owner getter. If the source had no
			// CustomerLoadSpan yet, the getter creates an empty one on the source before the flag
			// is read.
			if (loadSpan.Owner.Load)
			{
				// Assigning the field directly means the Owner getter will later return this copy
				// instead of building a new child.
				owner = new CustomerLoadSpan(loadSpan.Owner);
			}
		}

		/// <summary>
		/// Instantiates a new AssetProfileLoadSpan
		/// </summary>
		protected AssetProfileLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Every scalar property below uses this lazy pattern. The backing field starts null, and
		/// the first read builds a LoadSpanProperty bound to this span. The getter therefore never
		/// returns null, and every later read returns the same instance, so flags and states set on
		/// it persist.
		/// </summary>
		public LoadSpanProperty ProfileName
		{
			get
			{
				if (profileName == null)
				{
					profileName = new LoadSpanProperty(this);
				}
				return profileName;
			}
		}

		public LoadSpanProperty ProfileDescription
		{
			get
			{
				if (profileDescription == null)
				{
					profileDescription = new LoadSpanProperty(this);
				}
				return profileDescription;
			}
		}

		public LoadSpanProperty AssetName
		{
			get
			{
				if (assetName == null)
				{
					assetName = new LoadSpanProperty(this);
				}
				return assetName;
			}
		}

		/// <summary>
		/// Each value and its Prompt counterpart are separate properties with separate flags.
		/// Selecting AssetName leaves AssetNamePrompt unselected unless it is set on its own.
		/// </summary>
		public LoadSpanProperty AssetNamePrompt
		{
			get
			{
				if (assetNamePrompt == null)
				{
					assetNamePrompt = new LoadSpanProperty(this);
				}
				return assetNamePrompt;
			}
		}

		/// <summary>
		/// OwnerPrompt is a plain scalar property with no link to the Owner child span declared
		/// further down. Selecting either one does not select the other.
		/// </summary>
		public LoadSpanProperty OwnerPrompt
		{
			get
			{
				if (ownerPrompt == null)
				{
					ownerPrompt = new LoadSpanProperty(this);
				}
				return ownerPrompt;
			}
		}

		public LoadSpanProperty Manufacturer
		{
			get
			{
				if (manufacturer == null)
				{
					manufacturer = new LoadSpanProperty(this);
				}
				return manufacturer;
			}
		}

		public LoadSpanProperty ManufacturerPrompt
		{
			get
			{
				if (manufacturerPrompt == null)
				{
					manufacturerPrompt = new LoadSpanProperty(this);
				}
				return manufacturerPrompt;
			}
		}

		public LoadSpanProperty Model
		{
			get
			{
				if (model == null)
				{
					model = new LoadSpanProperty(this);
				}
				return model;
			}
		}

		public LoadSpanProperty ModelPrompt
		{
			get
			{
				if (modelPrompt == null)
				{
					modelPrompt = new LoadSpanProperty(this);
				}
				return modelPrompt;
			}
		}

		public LoadSpanProperty  Location
		{
			get
			{
				if (location == null)
				{
					location = new LoadSpanProperty(this);
				}
				return location;
			}
		}

		public LoadSpanProperty LocationPrompt
		{
			get
			{
				if (locationPrompt == null)
				{
					locationPrompt = new LoadSpanProperty(this);
				}
				return locationPrompt;
			}
		}

		public LoadSpanProperty TagNumber
		{
			get
			{
				if (tagNumber == null)
				{
					tagNumber = new LoadSpanProperty(this);
				}
				return tagNumber;
			}
		}

		public LoadSpanProperty TagNumberPrompt
		{
			get
			{
				if (tagNumberPrompt == null)
				{
					tagNumberPrompt = new LoadSpanProperty(this);
				}
				return tagNumberPrompt;
			}
		}

		public LoadSpanProperty SerialNumber
		{
			get
			{
				if (serialNumber == null)
				{
					serialNumber = new LoadSpanProperty(this);
				}
				return serialNumber;
			}
		}

		public LoadSpanProperty SerialNumberPrompt
		{
			get
			{
				if (serialNumberPrompt == null)
				{
					serialNumberPrompt = new LoadSpanProperty(this);
				}
				return serialNumberPrompt;
			}
		}

		public LoadSpanProperty PurchaseDate
		{
			get
			{
				if (purchaseDate == null)
				{
					purchaseDate = new LoadSpanProperty(this);
				}
				return purchaseDate;
			}
		}

		public LoadSpanProperty PurchaseDatePrompt
		{
			get
			{
				if (purchaseDatePrompt == null)
				{
					purchaseDatePrompt = new LoadSpanProperty(this);
				}
				return purchaseDatePrompt;
			}
		}

		public LoadSpanProperty WarrantyEndDate
		{
			get
			{
				if (warrantyEndDate == null)
				{
					warrantyEndDate = new LoadSpanProperty(this);
				}
				return warrantyEndDate;
			}
		}

		public LoadSpanProperty WarrantyEndDatePrompt
		{
			get
			{
				if (warrantyEndDatePrompt == null)
				{
					warrantyEndDatePrompt = new LoadSpanProperty(this);
				}
				return warrantyEndDatePrompt;
			}
		}

		public LoadSpanProperty MaintenanceEndDate
		{
			get
			{
				if (maintenanceEndDate == null)
				{
					maintenanceEndDate = new LoadSpanProperty(this);
				}
				return maintenanceEndDate;
			}
		}

		public LoadSpanProperty MaintenanceEndDatePrompt
		{
			get
			{
				if (maintenanceEndDatePrompt == null)
				{
					maintenanceEndDatePrompt = new LoadSpanProperty(this);
				}
				return maintenanceEndDatePrompt;
			}
		}

		public LoadSpanProperty Comments
		{
			get
			{
				if (comments == null)
				{
					comments = new LoadSpanProperty(this);
				}
				return comments;
			}
		}

		public LoadSpanProperty CommentsPrompt
		{
			get
			{
				if (commentsPrompt == null)
				{
					commentsPrompt = new LoadSpanProperty(this);
				}
				return commentsPrompt;
			}
		}

		public LoadSpanProperty UnitCount
		{
			get
			{
				if (unitCount == null)
				{
					unitCount = new LoadSpanProperty(this);
				}
				return unitCount;
			}
		}

		public LoadSpanProperty UnitLabel
		{
			get
			{
				if (unitLabel == null)
				{
					unitLabel = new LoadSpanProperty(this);
				}
				return unitLabel;
			}
		}

		public LoadSpanProperty ItemCostPrice
		{
			get
			{
				if (itemCostPrice == null)
				{
					itemCostPrice = new LoadSpanProperty(this);
				}
				return itemCostPrice;
			}
		}

		public LoadSpanProperty ItemListPrice
		{
			get
			{
				if (itemListPrice == null)
				{
					itemListPrice = new LoadSpanProperty(this);
				}
				return itemListPrice;
			}
		}

		public LoadSpanProperty UnitCountPrompt
		{
			get
			{
				if (unitCountPrompt == null)
				{
					unitCountPrompt = new LoadSpanProperty(this);
				}
				return unitCountPrompt;
			}
		}

		public LoadSpanProperty UnitLabelPrompt
		{
			get
			{
				if (unitLabelPrompt == null)
				{
					unitLabelPrompt = new LoadSpanProperty(this);
				}
				return unitLabelPrompt;
			}
		}

		public LoadSpanProperty ItemCostPricePrompt
		{
			get
			{
				if (itemCostPricePrompt == null)
				{
					itemCostPricePrompt = new LoadSpanProperty(this);
				}
				return itemCostPricePrompt;
			}
		}

		/// <summary>
		/// This is the last of the 31 scalar properties. Each one appears in six lists: the copy
		/// constructor, LoadProperties, IsBaseDirty, both halves of Merge, and LoadAllProperties. A
		/// property added to the fields must be added to all of them, or it will be silently
		/// skipped by that operation.
		/// </summary>
		public LoadSpanProperty ItemListPricePrompt
		{
			get
			{
				if (itemListPricePrompt == null)
				{
					itemListPricePrompt = new LoadSpanProperty(this);
				}
				return itemListPricePrompt;
			}
		}

		/// <summary>
		/// Unlike the scalar properties, the first read builds a child AssetTypeLoadSpan with
		/// loadAllProperties false and this span as its instantiating span. The child starts with
		/// nothing selected. Its own Load flag is what LoadProperties, Merge and the copy
		/// constructor test.
		/// </summary>
		public AssetTypeLoadSpan Type
		{
			get
			{
				if (type == null)
				{
					type = new AssetTypeLoadSpan(false, this);
				}
				return type;
			}
		}

		/// <summary>
		/// Owner is built the same way as Type, as a CustomerLoadSpan parented to this span. It is
		/// the last member in every aggregate check and copy below.
		/// </summary>
		public CustomerLoadSpan Owner
		{
			get
			{
				if (owner == null)
				{
					owner = new CustomerLoadSpan(false, this);
				}
				return owner;
			}
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// True when anything at all is selected, meaning any of the 31 scalar flags or the Load
		/// flag of either child span. The span's own Load flag is not part of this check.
		/// AssetProfileLoadSpan overrides this only to return the base result.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// The OR short-circuits. If only Comments.Load is true, the 21 properties before
				// it are read, and any that do not exist yet are created. Comments then yields
				// true, and the remaining eleven members are never touched.
				return ProfileName.Load || ProfileDescription.Load || AssetName.Load || AssetNamePrompt.Load || OwnerPrompt.Load || Manufacturer.Load || ManufacturerPrompt.Load || Model.Load || ModelPrompt.Load || Location.Load || LocationPrompt.Load || TagNumber.Load || TagNumberPrompt.Load || SerialNumber.Load || SerialNumberPrompt.Load || PurchaseDate.Load || PurchaseDatePrompt.Load || WarrantyEndDate.Load || WarrantyEndDatePrompt.Load || MaintenanceEndDate.Load || MaintenanceEndDatePrompt.Load || Comments.Load || CommentsPrompt.Load || UnitCount.Load || UnitLabel.Load || ItemCostPrice.Load || ItemListPrice.Load || UnitCountPrompt.Load || UnitLabelPrompt.Load || ItemCostPricePrompt.Load || ItemListPricePrompt.Load || Type.Load || Owner.Load;
			}
		}
		
		
		/// <summary>
		/// The dirty state of this instance's properties.
		/// </summary>
		internal bool IsBaseDirty
		{
			// AssetProfileLoadSpan hides this member with its own IsBaseDirty declared with new.
			// Its public IsDirty, however, reads base.IsBaseDirty, so this scan is what IsDirty
			// reports.
			get
			{
				// True as soon as any member's State equals LoadSpanState.Dirty. For example, if
				// every scalar is clean and only Owner.State is Dirty, each test fails until the
				// final Owner test makes the result true. The Type and Owner children contribute
				// only their own State value as read here.
				return (this.ProfileName.State.Equals(LoadSpanState.Dirty))
					|| (this.ProfileDescription.State.Equals(LoadSpanState.Dirty))
					|| (this.AssetName.State.Equals(LoadSpanState.Dirty))
					|| (this.AssetNamePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.OwnerPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.Manufacturer.State.Equals(LoadSpanState.Dirty))
					|| (this.ManufacturerPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.Model.State.Equals(LoadSpanState.Dirty))
					|| (this.ModelPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.Location.State.Equals(LoadSpanState.Dirty))
					|| (this.LocationPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.TagNumber.State.Equals(LoadSpanState.Dirty))
					|| (this.TagNumberPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.SerialNumber.State.Equals(LoadSpanState.Dirty))
					|| (this.SerialNumberPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.PurchaseDate.State.Equals(LoadSpanState.Dirty))
					|| (this.PurchaseDatePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.WarrantyEndDate.State.Equals(LoadSpanState.Dirty))
					|| (this.WarrantyEndDatePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.MaintenanceEndDate.State.Equals(LoadSpanState.Dirty))
					|| (this.MaintenanceEndDatePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.Comments.State.Equals(LoadSpanState.Dirty))
					|| (this.CommentsPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.UnitCount.State.Equals(LoadSpanState.Dirty))
					|| (this.UnitLabel.State.Equals(LoadSpanState.Dirty))
					|| (this.ItemCostPrice.State.Equals(LoadSpanState.Dirty))
					|| (this.ItemListPrice.State.Equals(LoadSpanState.Dirty))
					|| (this.UnitCountPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.UnitLabelPrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.ItemCostPricePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.ItemListPricePrompt.State.Equals(LoadSpanState.Dirty))
					|| (this.Type.State.Equals(LoadSpanState.Dirty))
					|| (this.Owner.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Merges with the load span.
		/// </summary>
		internal virtual void Merge(AssetProfileLoadSpan loadSpan)
		{
			// Merging unions the selections. A flag that is false here and true on loadSpan
			// becomes true, and a flag that is true here stays true, so Merge never clears a
			// selection. Because of the short-circuit, the other span's getter is not run for a
			// flag that is already true here.
			this.ProfileName.Load = this.ProfileName.Load || loadSpan.ProfileName.Load;
			this.ProfileDescription.Load = this.ProfileDescription.Load || loadSpan.ProfileDescription.Load;
			this.AssetName.Load = this.AssetName.Load || loadSpan.AssetName.Load;
			this.AssetNamePrompt.Load = this.AssetNamePrompt.Load || loadSpan.AssetNamePrompt.Load;
			this.OwnerPrompt.Load = this.OwnerPrompt.Load || loadSpan.OwnerPrompt.Load;
			this.Manufacturer.Load = this.Manufacturer.Load || loadSpan.Manufacturer.Load;
			this.ManufacturerPrompt.Load = this.ManufacturerPrompt.Load || loadSpan.ManufacturerPrompt.Load;
			this.Model.Load = this.Model.Load || loadSpan.Model.Load;
			this.ModelPrompt.Load = this.ModelPrompt.Load || loadSpan.ModelPrompt.Load;
			this.Location.Load = this.Location.Load || loadSpan.Location.Load;
			this.LocationPrompt.Load = this.LocationPrompt.Load || loadSpan.LocationPrompt.Load;
			this.TagNumber.Load = this.TagNumber.Load || loadSpan.TagNumber.Load;
			this.TagNumberPrompt.Load = this.TagNumberPrompt.Load || loadSpan.TagNumberPrompt.Load;
			this.SerialNumber.Load = this.SerialNumber.Load || loadSpan.SerialNumber.Load;
			this.SerialNumberPrompt.Load = this.SerialNumberPrompt.Load || loadSpan.SerialNumberPrompt.Load;
			this.PurchaseDate.Load = this.PurchaseDate.Load || loadSpan.PurchaseDate.Load;
			this.PurchaseDatePrompt.Load = this.PurchaseDatePrompt.Load || loadSpan.PurchaseDatePrompt.Load;
			this.WarrantyEndDate.Load = this.WarrantyEndDate.Load || loadSpan.WarrantyEndDate.Load;
			this.WarrantyEndDatePrompt.Load = this.WarrantyEndDatePrompt.Load || loadSpan.WarrantyEndDatePrompt.Load;
			this.MaintenanceEndDate.Load = this.MaintenanceEndDate.Load || loadSpan.MaintenanceEndDate.Load;
			this.MaintenanceEndDatePrompt.Load = this.MaintenanceEndDatePrompt.Load || loadSpan.MaintenanceEndDatePrompt.Load;
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			this.CommentsPrompt.Load = this.CommentsPrompt.Load || loadSpan.CommentsPrompt.Load;
			this.UnitCount.Load = this.UnitCount.Load || loadSpan.UnitCount.Load;
			this.UnitLabel.Load = this.UnitLabel.Load || loadSpan.UnitLabel.Load;
			this.ItemCostPrice.Load = this.ItemCostPrice.Load || loadSpan.ItemCostPrice.Load;
			this.ItemListPrice.Load = this.ItemListPrice.Load || loadSpan.ItemListPrice.Load;
			this.UnitCountPrompt.Load = this.UnitCountPrompt.Load || loadSpan.UnitCountPrompt.Load;
			this.UnitLabelPrompt.Load = this.UnitLabelPrompt.Load || loadSpan.UnitLabelPrompt.Load;
			this.ItemCostPricePrompt.Load = this.ItemCostPricePrompt.Load || loadSpan.ItemCostPricePrompt.Load;
			this.ItemListPricePrompt.Load = this.ItemListPricePrompt.Load || loadSpan.ItemListPricePrompt.Load;
			// A child is merged only when the other span selects it. In that case this.Type is
			// created if needed, and the child's own Merge combines the nested selections. When
			// loadSpan.Type.Load is false, this side's Type is left as it was.
			if (loadSpan.Type.Load)
			{
				this.Type.Merge(loadSpan.Type);
			}
			// Owner follows the same rule. A CustomerLoadSpan with Load false contributes nothing
			// to the flags here, but its State is still passed on below.
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			// After all flags are combined, each member's State from the other span is handed to
			// that member's SetState, whether or not the other span selected it. A null loadSpan
			// throws a NullReferenceException by this line at the latest, because these calls read
			// its members unconditionally.
			this.ProfileName.SetState(loadSpan.ProfileName.State);
			this.ProfileDescription.SetState(loadSpan.ProfileDescription.State);
			this.AssetName.SetState(loadSpan.AssetName.State);
			this.AssetNamePrompt.SetState(loadSpan.AssetNamePrompt.State);
			this.OwnerPrompt.SetState(loadSpan.OwnerPrompt.State);
			this.Manufacturer.SetState(loadSpan.Manufacturer.State);
			this.ManufacturerPrompt.SetState(loadSpan.ManufacturerPrompt.State);
			this.Model.SetState(loadSpan.Model.State);
			this.ModelPrompt.SetState(loadSpan.ModelPrompt.State);
			this.Location.SetState(loadSpan.Location.State);
			this.LocationPrompt.SetState(loadSpan.LocationPrompt.State);
			this.TagNumber.SetState(loadSpan.TagNumber.State);
			this.TagNumberPrompt.SetState(loadSpan.TagNumberPrompt.State);
			this.SerialNumber.SetState(loadSpan.SerialNumber.State);
			this.SerialNumberPrompt.SetState(loadSpan.SerialNumberPrompt.State);
			this.PurchaseDate.SetState(loadSpan.PurchaseDate.State);
			this.PurchaseDatePrompt.SetState(loadSpan.PurchaseDatePrompt.State);
			this.WarrantyEndDate.SetState(loadSpan.WarrantyEndDate.State);
			this.WarrantyEndDatePrompt.SetState(loadSpan.WarrantyEndDatePrompt.State);
			this.MaintenanceEndDate.SetState(loadSpan.MaintenanceEndDate.State);
			this.MaintenanceEndDatePrompt.SetState(loadSpan.MaintenanceEndDatePrompt.State);
			this.Comments.SetState(loadSpan.Comments.State);
			this.CommentsPrompt.SetState(loadSpan.CommentsPrompt.State);
			this.UnitCount.SetState(loadSpan.UnitCount.State);
			this.UnitLabel.SetState(loadSpan.UnitLabel.State);
			this.ItemCostPrice.SetState(loadSpan.ItemCostPrice.State);
			this.ItemListPrice.SetState(loadSpan.ItemListPrice.State);
			this.UnitCountPrompt.SetState(loadSpan.UnitCountPrompt.State);
			this.UnitLabelPrompt.SetState(loadSpan.UnitLabelPrompt.State);
			this.ItemCostPricePrompt.SetState(loadSpan.ItemCostPricePrompt.State);
			this.ItemListPricePrompt.SetState(loadSpan.ItemListPricePrompt.State);
			// Type and Owner receive the other span's child State even when the Merge calls above
			// were skipped because that child had Load false.
			this.Type.SetState(loadSpan.Type.State);
			this.Owner.SetState(loadSpan.Owner.State);
		}
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Selects every member by setting all 33 Load flags to true, creating each member through
		/// its getter first. The span's own Load flag is not set here. AssetProfileLoadSpan
		/// overrides this only to call the base.
		/// </summary>
		public override void LoadAllProperties()
		{
			ProfileName.Load = true;
			ProfileDescription.Load = true;
			AssetName.Load = true;
			AssetNamePrompt.Load = true;
			OwnerPrompt.Load = true;
			Manufacturer.Load = true;
			ManufacturerPrompt.Load = true;
			Model.Load = true;
			ModelPrompt.Load = true;
			Location.Load = true;
			LocationPrompt.Load = true;
			TagNumber.Load = true;
			TagNumberPrompt.Load = true;
			SerialNumber.Load = true;
			SerialNumberPrompt.Load = true;
			PurchaseDate.Load = true;
			PurchaseDatePrompt.Load = true;
			WarrantyEndDate.Load = true;
			WarrantyEndDatePrompt.Load = true;
			MaintenanceEndDate.Load = true;
			MaintenanceEndDatePrompt.Load = true;
			Comments.Load = true;
			CommentsPrompt.Load = true;
			UnitCount.Load = true;
			UnitLabel.Load = true;
			ItemCostPrice.Load = true;
			ItemListPrice.Load = true;
			UnitCountPrompt.Load = true;
			UnitLabelPrompt.Load = true;
			ItemCostPricePrompt.Load = true;
			ItemListPricePrompt.Load = true;
			// Only the Load flag of each child span is set from here, and nothing in this method
			// reaches into the children's own properties. Once set, these flags make
			// LoadProperties true and make a later Merge of this span into another recurse into
			// both children.
			Type.Load = true;
			Owner.Load = true;
		}
		#endregion
	}
}
