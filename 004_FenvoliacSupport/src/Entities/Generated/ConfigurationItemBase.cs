using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated
{
#pragma warning disable 1591
	/// <summary>
	/// Auto-generated from the ConfigurationItem table.
	/// </summary>
	/// <remarks>This type defines only public properties. It includes properties for
	/// each describable column from its corresponding table. It also defines strogly
	/// typed properties for describable associations to other entities, such as Customers
	/// and Components.</remarks>
	public abstract class ConfigurationItemBase : EntityBase
	{
		/// <summary>
		/// Each day's start and end are separate columns, and all of them stay zero until filled or
		/// set.
		/// </summary>
		protected int sundayStartTime = 0;
		protected int sundayEndTime = 0;
		protected int mondayStartTime = 0;
		protected int mondayEndTime = 0;
		protected int tuesdayStartTime = 0;
		protected int tuesdayEndTime = 0;
		protected int wednesdayStartTime = 0;
		protected int wednesdayEndTime = 0;
		protected int thursdayStartTime = 0;
		protected int thursdayEndTime = 0;
		protected int fridayStartTime = 0;
		protected int fridayEndTime = 0;
		protected int saturdayStartTime = 0;
		protected int saturdayEndTime = 0;
		/// <summary>
		/// Stays false until filled or set.
		/// </summary>
		protected bool pendingDeletion = false;
		/// <summary>
		/// Relation fields stay null until filled, set, or first read. A first read stores a
		/// read-only placeholder.
		/// </summary>
		protected ConfigurationItemType type;
		protected ConfigurationItemStatus status;
		protected Customer primaryCustomerOwner;
		protected SupportRepresentative primaryRepOwner;
		protected Customer customerVendor;
		protected Company companyVendor;
		protected SupportRepresentative repVendor;
		protected Asset associatedAsset;
		protected Customer associatedCustomer;
		protected Company associatedCompany;
		protected SupportRepresentative associatedRep;
		protected Group associatedCustomerGroup;
		protected Group associatedRepGroup;
		protected ConfigurationItemIntegrationDefinition integrationDefinition;

		/// <summary>
		/// Holds one load state per column and per relation. Reads go through LoadSpan, but the
		/// lazy getters set the Load flag on this field directly.
		/// </summary>
		private ConfigurationItemLoadSpan loadSpan;

		/// <summary>
		/// Uses identifier 0 and a span built with false.
		/// </summary>
		public ConfigurationItemBase()
			: this(0)
		{
		}

		/// <summary>
		/// Passes a null span, which the main constructor replaces with a span built with false.
		/// </summary>
		public ConfigurationItemBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// Field initializers run before any constructor body, whatever their position in the file.
		/// Every field therefore holds its default before the load span is chosen.
		/// </summary>
		protected string name = string.Empty;
		protected Guid guid = Guid.Empty;
		protected string description = string.Empty;
		protected string location = string.Empty;
		protected DateTime warrantyEndDate = DateTime.MinValue;
		protected DateTime maintenanceEndDate = DateTime.MinValue;
		protected DateTime leaseEndDate = DateTime.MinValue;
		protected string comments = string.Empty;
		protected string synchronizationKey = string.Empty;
		/// <summary>
		/// Starts with no WeekDays bits set.
		/// </summary>
		protected WeekDays criticalDaysOfOperation = (WeekDays)0;
		/// <summary>
		/// Starts as -1 cast to the enum, which is distinct from the enum's zero value.
		/// </summary>
		protected ConfigurationItemSource source = (ConfigurationItemSource)(-1);

		/// <summary>
		/// With no span given, a new span is built with false. Otherwise a new span is built from
		/// the given one, so this record never holds the caller's span instance.
		/// </summary>
		public ConfigurationItemBase(int identifier, ConfigurationItemLoadSpan configurationItemLoadSpan) : base (identifier)
		{
			if (configurationItemLoadSpan == null)
			{
				loadSpan = new ConfigurationItemLoadSpan(false);
			}
			else
			{
				loadSpan = new ConfigurationItemLoadSpan(configurationItemLoadSpan);
			}
		}

		/// <summary>
		/// SelectivelyDescribe entity of type <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemLoadSpan"/>.
		/// </summary>
		public ConfigurationItemLoadSpan LoadSpan
		{
			get
			{
				// Builds a span with false when none is held, so callers never receive null.
				if (loadSpan == null)
				{
					loadSpan = new ConfigurationItemLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Auto-generated from the Name column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Name", true, false, false, false, 1)]
		public virtual string Name
		{
			get
			{
				// Storage is read only when all of these hold: the record is persisted (not
				// IsNew), no load is in progress, and this column is still NeedsFill. Reads made
				// during IsLoading return the field as it stands, so reading a value while values
				// are being filled does not start another Fill.
				if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NeedsFill)
				{
					// The Load flag is set on the first lazy read of this column, and LogLazyLoad
					// runs only then. Later reads that still find NeedsFill call Fill again
					// without logging.
					if (!LoadSpan.Name.Load)
					{
						LogLazyLoad();
						loadSpan.Name.Load = true;
					}
					// Fill is asked for the whole record, not one column. The cast needs the
					// runtime object to be a ConfigurationItem, so any other subclass of this base
					// throws InvalidCastException here. If Fill leaves this column at NeedsFill,
					// every read goes back to storage.
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return name;
			}
			set
			{
				// Runs before anything changes, so a failed check leaves both the value and its
				// load state as they were.
				VerifyIsEditable();

				// Null is stored as the empty string and surrounding whitespace is removed. For
				// example, "  Web01 " is kept as "Web01", and setting "Web01 " over a loaded
				// "Web01" is not a change.
				string tempValue = value == null ? string.Empty : value.Trim();

				// Writes made while loading mark the column Loaded and never Dirty, even when the
				// value differs from what the field held.
				if (IsLoading)
				{
					LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Name.State == LoadSpanState.NeedsFill || name != tempValue)
				{
					LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}

				// The trimmed value is stored whether or not the state changed.
				name = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Guid column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Guid Guid
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						loadSpan.Guid.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return guid;
			}
			// Same load and dirty rules as Name, except that the value is stored as given with no
			// normalising.
			set
			{
				VerifyIsEditable();

				Guid tempValue = value;

				if (IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Guid.State == LoadSpanState.NeedsFill || guid != tempValue)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}

				guid = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Description column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Description", true, false, false, false, 14)]
		public virtual string Description
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Description.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Description.Load)
					{
						LogLazyLoad();
						loadSpan.Description.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return description;
			}
			set
			{
				VerifyIsEditable();

				// Trimmed and null-to-empty like Name, so text that differs only in leading or
				// trailing whitespace is not a change.
				string tempValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.Description.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Description.State == LoadSpanState.NeedsFill || description != tempValue)
				{
					LoadSpan.Description.SetState(LoadSpanState.Dirty);
				}

				description = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Location column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Location", true, false, false, false, 7)]
		public virtual string Location
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Location.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Location.Load)
					{
						LogLazyLoad();
						loadSpan.Location.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return location;
			}
			set
			{
				VerifyIsEditable();

				// Trimmed and null-to-empty like Name.
				string tempValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.Location.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Location.State == LoadSpanState.NeedsFill || location != tempValue)
				{
					LoadSpan.Location.SetState(LoadSpanState.Dirty);
				}

				location = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the WarrantyEndDate column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Warranty Expiration Date", true, true, false, false, 11)]
		public virtual DateTime WarrantyEndDate
		{
			// An unset date holds DateTime.MinValue. DateTime equality compares ticks only, so a
			// value that differs from the current one only in Kind does not mark the column Dirty.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WarrantyEndDate.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.WarrantyEndDate.Load)
					{
						LogLazyLoad();
						loadSpan.WarrantyEndDate.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return warrantyEndDate;
			}
			set
			{
				VerifyIsEditable();

				DateTime tempValue = value;

				if (IsLoading)
				{
					LoadSpan.WarrantyEndDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.WarrantyEndDate.State == LoadSpanState.NeedsFill || warrantyEndDate != tempValue)
				{
					LoadSpan.WarrantyEndDate.SetState(LoadSpanState.Dirty);
				}

				warrantyEndDate = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the MaintenanceEndDate column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Maintenance Expiration Date", true, true, false, false, 10)]
		public virtual DateTime MaintenanceEndDate
		{
			// Same rules as WarrantyEndDate: MinValue until filled, and a change in Kind alone
			// does not count as a change.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MaintenanceEndDate.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.MaintenanceEndDate.Load)
					{
						LogLazyLoad();
						loadSpan.MaintenanceEndDate.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return maintenanceEndDate;
			}
			set
			{
				VerifyIsEditable();

				DateTime tempValue = value;

				if (IsLoading)
				{
					LoadSpan.MaintenanceEndDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.MaintenanceEndDate.State == LoadSpanState.NeedsFill || maintenanceEndDate != tempValue)
				{
					LoadSpan.MaintenanceEndDate.SetState(LoadSpanState.Dirty);
				}

				maintenanceEndDate = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the LeaseEndDate column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Lease Expiration Date", true, true, false, false, 18)]
		public virtual DateTime LeaseEndDate
		{
			// Same rules as WarrantyEndDate: MinValue until filled, and a change in Kind alone
			// does not count as a change.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LeaseEndDate.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.LeaseEndDate.Load)
					{
						LogLazyLoad();
						loadSpan.LeaseEndDate.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return leaseEndDate;
			}
			set
			{
				VerifyIsEditable();

				DateTime tempValue = value;

				if (IsLoading)
				{
					LoadSpan.LeaseEndDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.LeaseEndDate.State == LoadSpanState.NeedsFill || leaseEndDate != tempValue)
				{
					LoadSpan.LeaseEndDate.SetState(LoadSpanState.Dirty);
				}

				leaseEndDate = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Comments column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Comments", true, false, false, false, 13)]
		public virtual string Comments
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Comments.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Comments.Load)
					{
						LogLazyLoad();
						loadSpan.Comments.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return comments;
			}
			set
			{
				VerifyIsEditable();

				// Trimmed and null-to-empty like Name, so comments made only of whitespace are
				// stored as the empty string.
				string tempValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Comments.State == LoadSpanState.NeedsFill || comments != tempValue)
				{
					LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}

				comments = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the SundayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int SundayStartTime
		{
			// Each day's start and end hours are filled and tracked on their own. Nothing here
			// checks that a start comes before its end or lies in any range; any int is stored.
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SundayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.SundayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.SundayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return sundayStartTime;
			}
			set
			{
				VerifyIsEditable();

				// Stored as given, including negative numbers.
				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.SundayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SundayStartTime.State == LoadSpanState.NeedsFill || sundayStartTime != tempValue)
				{
					LoadSpan.SundayStartTime.SetState(LoadSpanState.Dirty);
				}

				sundayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the SundayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int SundayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SundayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.SundayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.SundayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return sundayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.SundayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SundayEndTime.State == LoadSpanState.NeedsFill || sundayEndTime != tempValue)
				{
					LoadSpan.SundayEndTime.SetState(LoadSpanState.Dirty);
				}

				sundayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the MondayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int MondayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MondayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.MondayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.MondayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return mondayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.MondayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.MondayStartTime.State == LoadSpanState.NeedsFill || mondayStartTime != tempValue)
				{
					LoadSpan.MondayStartTime.SetState(LoadSpanState.Dirty);
				}

				mondayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the MondayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int MondayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MondayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.MondayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.MondayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return mondayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.MondayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.MondayEndTime.State == LoadSpanState.NeedsFill || mondayEndTime != tempValue)
				{
					LoadSpan.MondayEndTime.SetState(LoadSpanState.Dirty);
				}

				mondayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the TuesdayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int TuesdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.TuesdayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.TuesdayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.TuesdayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return tuesdayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.TuesdayStartTime.State == LoadSpanState.NeedsFill || tuesdayStartTime != tempValue)
				{
					LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Dirty);
				}

				tuesdayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the TuesdayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int TuesdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.TuesdayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.TuesdayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.TuesdayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return tuesdayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.TuesdayEndTime.State == LoadSpanState.NeedsFill || tuesdayEndTime != tempValue)
				{
					LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Dirty);
				}

				tuesdayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the WednesdayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int WednesdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WednesdayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.WednesdayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.WednesdayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return wednesdayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.WednesdayStartTime.State == LoadSpanState.NeedsFill || wednesdayStartTime != tempValue)
				{
					LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Dirty);
				}

				wednesdayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the WednesdayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int WednesdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WednesdayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.WednesdayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.WednesdayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return wednesdayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.WednesdayEndTime.State == LoadSpanState.NeedsFill || wednesdayEndTime != tempValue)
				{
					LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Dirty);
				}

				wednesdayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the ThursdayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int ThursdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ThursdayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.ThursdayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.ThursdayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return thursdayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ThursdayStartTime.State == LoadSpanState.NeedsFill || thursdayStartTime != tempValue)
				{
					LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Dirty);
				}

				thursdayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the ThursdayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int ThursdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ThursdayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.ThursdayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.ThursdayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return thursdayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ThursdayEndTime.State == LoadSpanState.NeedsFill || thursdayEndTime != tempValue)
				{
					LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Dirty);
				}

				thursdayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the FridayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int FridayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FridayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.FridayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.FridayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return fridayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.FridayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FridayStartTime.State == LoadSpanState.NeedsFill || fridayStartTime != tempValue)
				{
					LoadSpan.FridayStartTime.SetState(LoadSpanState.Dirty);
				}

				fridayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the FridayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int FridayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FridayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.FridayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.FridayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return fridayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.FridayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FridayEndTime.State == LoadSpanState.NeedsFill || fridayEndTime != tempValue)
				{
					LoadSpan.FridayEndTime.SetState(LoadSpanState.Dirty);
				}

				fridayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the SaturdayStartTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int SaturdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SaturdayStartTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.SaturdayStartTime.Load)
					{
						LogLazyLoad();
						loadSpan.SaturdayStartTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return saturdayStartTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SaturdayStartTime.State == LoadSpanState.NeedsFill || saturdayStartTime != tempValue)
				{
					LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Dirty);
				}

				saturdayStartTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the SaturdayEndTime column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual int SaturdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SaturdayEndTime.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.SaturdayEndTime.Load)
					{
						LogLazyLoad();
						loadSpan.SaturdayEndTime.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return saturdayEndTime;
			}
			set
			{
				VerifyIsEditable();

				int tempValue = value;

				if (IsLoading)
				{
					LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SaturdayEndTime.State == LoadSpanState.NeedsFill || saturdayEndTime != tempValue)
				{
					LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Dirty);
				}

				saturdayEndTime = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the SynchronizationKey column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual string SynchronizationKey
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SynchronizationKey.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.SynchronizationKey.Load)
					{
						LogLazyLoad();
						loadSpan.SynchronizationKey.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return synchronizationKey;
			}
			set
			{
				VerifyIsEditable();

				// Keys are trimmed, so two keys differing only in surrounding spaces are treated
				// as the same value and the second write does not mark the column Dirty.
				string tempValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.SynchronizationKey.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.SynchronizationKey.State == LoadSpanState.NeedsFill || synchronizationKey != tempValue)
				{
					LoadSpan.SynchronizationKey.SetState(LoadSpanState.Dirty);
				}

				synchronizationKey = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the PendingDeletion column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual bool PendingDeletion
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						loadSpan.PendingDeletion.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();

				// Stored as given. Like the other columns, this only marks the column Dirty; it
				// removes nothing by itself.
				bool tempValue = value;

				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PendingDeletion.State == LoadSpanState.NeedsFill || pendingDeletion != tempValue)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}

				pendingDeletion = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the CriticalDaysOfOperation column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual WeekDays CriticalDaysOfOperation
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CriticalDaysOfOperation.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.CriticalDaysOfOperation.Load)
					{
						LogLazyLoad();
						loadSpan.CriticalDaysOfOperation.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return criticalDaysOfOperation;
			}
			set
			{
				VerifyIsEditable();

				// Any WeekDays value is stored unchecked, including combinations and numbers no
				// member names.
				WeekDays tempValue = value;

				if (IsLoading)
				{
					LoadSpan.CriticalDaysOfOperation.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CriticalDaysOfOperation.State == LoadSpanState.NeedsFill || criticalDaysOfOperation != tempValue)
				{
					LoadSpan.CriticalDaysOfOperation.SetState(LoadSpanState.Dirty);
				}

				criticalDaysOfOperation = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Source column.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual ConfigurationItemSource Source
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Source.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Source.Load)
					{
						LogLazyLoad();
						loadSpan.Source.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}
				return source;
			}
			set
			{
				VerifyIsEditable();

				// Any ConfigurationItemSource value is stored unchecked, including the -1 start
				// value.
				ConfigurationItemSource tempValue = value;

				if (IsLoading)
				{
					LoadSpan.Source.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Source.State == LoadSpanState.NeedsFill || source != tempValue)
				{
					LoadSpan.Source.SetState(LoadSpanState.Dirty);
				}

				source = tempValue;
			}
		}

		/// <summary>
		/// Auto-generated from the Type relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Type", true, false, 2)]
		public virtual ConfigurationItemType Type
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Type.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Type.Load)
					{
						LogLazyLoad();
						LoadSpan.Type.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Once any fill has run, a missing relation is replaced by a blank entity kept in
				// the field. This getter therefore never returns null, and later reads return that
				// same placeholder. The placeholder is locked with SetReadOnly, so nothing can be
				// edited through it.
				if (type == null)
				{
					type = new ConfigurationItemType();
					// Merge reads the placeholder's own span, so it has to run before SetLoadSpan
					// swaps that span for this record's Type sub-span. After the swap, the
					// placeholder and this record use one sub-span.
					LoadSpan.Type.Merge(type.LoadSpan);
					type.SetLoadSpan(LoadSpan.Type);
					type.SetReadOnly();
				}
				return type;
			}
			set
			{
				VerifyIsEditable();

				ConfigurationItemType tempValue = value;

				if (IsLoading)
				{
					LoadSpan.Type.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Type.State == LoadSpanState.NeedsFill || type != tempValue)
				{
					LoadSpan.Type.SetState(LoadSpanState.Dirty);
				}

				// Null is accepted and stored. The next read then returns a new blank placeholder
				// rather than null.
				type = tempValue;
				if (type != null)
				{
					// An entity already linked to the Type sub-span is not merged again. This
					// keeps a span from being merged into itself when the same entity is assigned
					// twice.
					if (type.LoadSpan != LoadSpan.Type)
					{
						LoadSpan.Type.Merge(type.LoadSpan);
						type.SetLoadSpan(LoadSpan.Type);
					}
					// The instance passed in is locked and keeps sharing this record's sub-span.
					// Every other holder of that object sees it read-only from here on.
					type.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the Status relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Status", true, false, 8)]
		public virtual ConfigurationItemStatus Status
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Status.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.Status.Load)
					{
						LogLazyLoad();
						LoadSpan.Status.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type. A missing status becomes a blank, read-only
				// Status entity sharing the Status sub-span.
				if (status == null)
				{
					status = new ConfigurationItemStatus();
					LoadSpan.Status.Merge(status.LoadSpan);
					status.SetLoadSpan(LoadSpan.Status);
					status.SetReadOnly();
				}
				return status;
			}
			set
			{
				VerifyIsEditable();

				ConfigurationItemStatus tempValue = value;

				if (IsLoading)
				{
					LoadSpan.Status.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Status.State == LoadSpanState.NeedsFill || status != tempValue)
				{
					LoadSpan.Status.SetState(LoadSpanState.Dirty);
				}

				status = tempValue;
				if (status != null)
				{
					if (status.LoadSpan != LoadSpan.Status)
					{
						LoadSpan.Status.Merge(status.LoadSpan);
						status.SetLoadSpan(LoadSpan.Status);
					}
					// The assigned status is locked and keeps sharing this record's sub-span.
					status.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the PrimaryCustomerOwner relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Customer PrimaryCustomerOwner
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PrimaryCustomerOwner.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.PrimaryCustomerOwner.Load)
					{
						LogLazyLoad();
						LoadSpan.PrimaryCustomerOwner.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type. A missing owner becomes a blank, read-only
				// Customer, so callers can read fields without a null check.
				if (primaryCustomerOwner == null)
				{
					primaryCustomerOwner = new Customer();
					LoadSpan.PrimaryCustomerOwner.Merge(primaryCustomerOwner.LoadSpan);
					primaryCustomerOwner.SetLoadSpan(LoadSpan.PrimaryCustomerOwner);
					primaryCustomerOwner.SetReadOnly();
				}
				return primaryCustomerOwner;
			}
			set
			{
				VerifyIsEditable();

				Customer tempValue = value;

				if (IsLoading)
				{
					LoadSpan.PrimaryCustomerOwner.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PrimaryCustomerOwner.State == LoadSpanState.NeedsFill || primaryCustomerOwner != tempValue)
				{
					LoadSpan.PrimaryCustomerOwner.SetState(LoadSpanState.Dirty);
				}

				primaryCustomerOwner = tempValue;
				if (primaryCustomerOwner != null)
				{
					if (primaryCustomerOwner.LoadSpan != LoadSpan.PrimaryCustomerOwner)
					{
						LoadSpan.PrimaryCustomerOwner.Merge(primaryCustomerOwner.LoadSpan);
						primaryCustomerOwner.SetLoadSpan(LoadSpan.PrimaryCustomerOwner);
					}
					// The assigned customer is locked for every holder of that instance.
					primaryCustomerOwner.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the PrimaryRepOwner relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual SupportRepresentative PrimaryRepOwner
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PrimaryRepOwner.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.PrimaryRepOwner.Load)
					{
						LogLazyLoad();
						LoadSpan.PrimaryRepOwner.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only SupportRepresentative.
				if (primaryRepOwner == null)
				{
					primaryRepOwner = new SupportRepresentative();
					LoadSpan.PrimaryRepOwner.Merge(primaryRepOwner.LoadSpan);
					primaryRepOwner.SetLoadSpan(LoadSpan.PrimaryRepOwner);
					primaryRepOwner.SetReadOnly();
				}
				return primaryRepOwner;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative tempValue = value;

				if (IsLoading)
				{
					LoadSpan.PrimaryRepOwner.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PrimaryRepOwner.State == LoadSpanState.NeedsFill || primaryRepOwner != tempValue)
				{
					LoadSpan.PrimaryRepOwner.SetState(LoadSpanState.Dirty);
				}

				primaryRepOwner = tempValue;
				if (primaryRepOwner != null)
				{
					if (primaryRepOwner.LoadSpan != LoadSpan.PrimaryRepOwner)
					{
						LoadSpan.PrimaryRepOwner.Merge(primaryRepOwner.LoadSpan);
						primaryRepOwner.SetLoadSpan(LoadSpan.PrimaryRepOwner);
					}
					// The assigned representative is locked for every holder of that instance.
					primaryRepOwner.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the CustomerVendor relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Customer CustomerVendor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CustomerVendor.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.CustomerVendor.Load)
					{
						LogLazyLoad();
						LoadSpan.CustomerVendor.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Customer.
				if (customerVendor == null)
				{
					customerVendor = new Customer();
					LoadSpan.CustomerVendor.Merge(customerVendor.LoadSpan);
					customerVendor.SetLoadSpan(LoadSpan.CustomerVendor);
					customerVendor.SetReadOnly();
				}
				return customerVendor;
			}
			set
			{
				VerifyIsEditable();

				Customer tempValue = value;

				if (IsLoading)
				{
					LoadSpan.CustomerVendor.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CustomerVendor.State == LoadSpanState.NeedsFill || customerVendor != tempValue)
				{
					LoadSpan.CustomerVendor.SetState(LoadSpanState.Dirty);
				}

				customerVendor = tempValue;
				if (customerVendor != null)
				{
					if (customerVendor.LoadSpan != LoadSpan.CustomerVendor)
					{
						LoadSpan.CustomerVendor.Merge(customerVendor.LoadSpan);
						customerVendor.SetLoadSpan(LoadSpan.CustomerVendor);
					}
					customerVendor.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the CompanyVendor relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Company CompanyVendor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CompanyVendor.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.CompanyVendor.Load)
					{
						LogLazyLoad();
						LoadSpan.CompanyVendor.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Company.
				if (companyVendor == null)
				{
					companyVendor = new Company();
					LoadSpan.CompanyVendor.Merge(companyVendor.LoadSpan);
					companyVendor.SetLoadSpan(LoadSpan.CompanyVendor);
					companyVendor.SetReadOnly();
				}
				return companyVendor;
			}
			set
			{
				VerifyIsEditable();

				Company tempValue = value;

				if (IsLoading)
				{
					LoadSpan.CompanyVendor.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CompanyVendor.State == LoadSpanState.NeedsFill || companyVendor != tempValue)
				{
					LoadSpan.CompanyVendor.SetState(LoadSpanState.Dirty);
				}

				companyVendor = tempValue;
				if (companyVendor != null)
				{
					if (companyVendor.LoadSpan != LoadSpan.CompanyVendor)
					{
						LoadSpan.CompanyVendor.Merge(companyVendor.LoadSpan);
						companyVendor.SetLoadSpan(LoadSpan.CompanyVendor);
					}
					companyVendor.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the RepVendor relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual SupportRepresentative RepVendor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.RepVendor.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.RepVendor.Load)
					{
						LogLazyLoad();
						LoadSpan.RepVendor.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only SupportRepresentative.
				if (repVendor == null)
				{
					repVendor = new SupportRepresentative();
					LoadSpan.RepVendor.Merge(repVendor.LoadSpan);
					repVendor.SetLoadSpan(LoadSpan.RepVendor);
					repVendor.SetReadOnly();
				}
				return repVendor;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative tempValue = value;

				if (IsLoading)
				{
					LoadSpan.RepVendor.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.RepVendor.State == LoadSpanState.NeedsFill || repVendor != tempValue)
				{
					LoadSpan.RepVendor.SetState(LoadSpanState.Dirty);
				}

				repVendor = tempValue;
				if (repVendor != null)
				{
					if (repVendor.LoadSpan != LoadSpan.RepVendor)
					{
						LoadSpan.RepVendor.Merge(repVendor.LoadSpan);
						repVendor.SetLoadSpan(LoadSpan.RepVendor);
					}
					repVendor.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedAsset relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Asset AssociatedAsset
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedAsset.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedAsset.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedAsset.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Asset.
				if (associatedAsset == null)
				{
					associatedAsset = new Asset();
					LoadSpan.AssociatedAsset.Merge(associatedAsset.LoadSpan);
					associatedAsset.SetLoadSpan(LoadSpan.AssociatedAsset);
					associatedAsset.SetReadOnly();
				}
				return associatedAsset;
			}
			set
			{
				VerifyIsEditable();

				Asset tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedAsset.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedAsset.State == LoadSpanState.NeedsFill || associatedAsset != tempValue)
				{
					LoadSpan.AssociatedAsset.SetState(LoadSpanState.Dirty);
				}

				associatedAsset = tempValue;
				if (associatedAsset != null)
				{
					if (associatedAsset.LoadSpan != LoadSpan.AssociatedAsset)
					{
						LoadSpan.AssociatedAsset.Merge(associatedAsset.LoadSpan);
						associatedAsset.SetLoadSpan(LoadSpan.AssociatedAsset);
					}
					// The assigned asset is locked for every holder of that instance.
					associatedAsset.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedCustomer relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Customer AssociatedCustomer
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedCustomer.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedCustomer.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedCustomer.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Customer.
				if (associatedCustomer == null)
				{
					associatedCustomer = new Customer();
					LoadSpan.AssociatedCustomer.Merge(associatedCustomer.LoadSpan);
					associatedCustomer.SetLoadSpan(LoadSpan.AssociatedCustomer);
					associatedCustomer.SetReadOnly();
				}
				return associatedCustomer;
			}
			set
			{
				VerifyIsEditable();

				Customer tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedCustomer.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedCustomer.State == LoadSpanState.NeedsFill || associatedCustomer != tempValue)
				{
					LoadSpan.AssociatedCustomer.SetState(LoadSpanState.Dirty);
				}

				associatedCustomer = tempValue;
				if (associatedCustomer != null)
				{
					if (associatedCustomer.LoadSpan != LoadSpan.AssociatedCustomer)
					{
						LoadSpan.AssociatedCustomer.Merge(associatedCustomer.LoadSpan);
						associatedCustomer.SetLoadSpan(LoadSpan.AssociatedCustomer);
					}
					associatedCustomer.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedCompany relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Company AssociatedCompany
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedCompany.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedCompany.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedCompany.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Company.
				if (associatedCompany == null)
				{
					associatedCompany = new Company();
					LoadSpan.AssociatedCompany.Merge(associatedCompany.LoadSpan);
					associatedCompany.SetLoadSpan(LoadSpan.AssociatedCompany);
					associatedCompany.SetReadOnly();
				}
				return associatedCompany;
			}
			set
			{
				VerifyIsEditable();

				Company tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedCompany.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedCompany.State == LoadSpanState.NeedsFill || associatedCompany != tempValue)
				{
					LoadSpan.AssociatedCompany.SetState(LoadSpanState.Dirty);
				}

				associatedCompany = tempValue;
				if (associatedCompany != null)
				{
					if (associatedCompany.LoadSpan != LoadSpan.AssociatedCompany)
					{
						LoadSpan.AssociatedCompany.Merge(associatedCompany.LoadSpan);
						associatedCompany.SetLoadSpan(LoadSpan.AssociatedCompany);
					}
					associatedCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedRep relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual SupportRepresentative AssociatedRep
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedRep.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedRep.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedRep.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only SupportRepresentative.
				if (associatedRep == null)
				{
					associatedRep = new SupportRepresentative();
					LoadSpan.AssociatedRep.Merge(associatedRep.LoadSpan);
					associatedRep.SetLoadSpan(LoadSpan.AssociatedRep);
					associatedRep.SetReadOnly();
				}
				return associatedRep;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedRep.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedRep.State == LoadSpanState.NeedsFill || associatedRep != tempValue)
				{
					LoadSpan.AssociatedRep.SetState(LoadSpanState.Dirty);
				}

				associatedRep = tempValue;
				if (associatedRep != null)
				{
					if (associatedRep.LoadSpan != LoadSpan.AssociatedRep)
					{
						LoadSpan.AssociatedRep.Merge(associatedRep.LoadSpan);
						associatedRep.SetLoadSpan(LoadSpan.AssociatedRep);
					}
					associatedRep.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedCustomerGroup relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Group AssociatedCustomerGroup
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedCustomerGroup.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedCustomerGroup.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedCustomerGroup.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Group.
				if (associatedCustomerGroup == null)
				{
					associatedCustomerGroup = new Group();
					LoadSpan.AssociatedCustomerGroup.Merge(associatedCustomerGroup.LoadSpan);
					associatedCustomerGroup.SetLoadSpan(LoadSpan.AssociatedCustomerGroup);
					associatedCustomerGroup.SetReadOnly();
				}
				return associatedCustomerGroup;
			}
			set
			{
				VerifyIsEditable();

				Group tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedCustomerGroup.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedCustomerGroup.State == LoadSpanState.NeedsFill || associatedCustomerGroup != tempValue)
				{
					LoadSpan.AssociatedCustomerGroup.SetState(LoadSpanState.Dirty);
				}

				associatedCustomerGroup = tempValue;
				if (associatedCustomerGroup != null)
				{
					if (associatedCustomerGroup.LoadSpan != LoadSpan.AssociatedCustomerGroup)
					{
						LoadSpan.AssociatedCustomerGroup.Merge(associatedCustomerGroup.LoadSpan);
						associatedCustomerGroup.SetLoadSpan(LoadSpan.AssociatedCustomerGroup);
					}
					associatedCustomerGroup.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the AssociatedRepGroup relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		public virtual Group AssociatedRepGroup
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssociatedRepGroup.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.AssociatedRepGroup.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedRepGroup.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only Group. It is a separate
				// sub-span from the customer group.
				if (associatedRepGroup == null)
				{
					associatedRepGroup = new Group();
					LoadSpan.AssociatedRepGroup.Merge(associatedRepGroup.LoadSpan);
					associatedRepGroup.SetLoadSpan(LoadSpan.AssociatedRepGroup);
					associatedRepGroup.SetReadOnly();
				}
				return associatedRepGroup;
			}
			set
			{
				VerifyIsEditable();

				Group tempValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedRepGroup.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.AssociatedRepGroup.State == LoadSpanState.NeedsFill || associatedRepGroup != tempValue)
				{
					LoadSpan.AssociatedRepGroup.SetState(LoadSpanState.Dirty);
				}

				associatedRepGroup = tempValue;
				if (associatedRepGroup != null)
				{
					if (associatedRepGroup.LoadSpan != LoadSpan.AssociatedRepGroup)
					{
						LoadSpan.AssociatedRepGroup.Merge(associatedRepGroup.LoadSpan);
						associatedRepGroup.SetLoadSpan(LoadSpan.AssociatedRepGroup);
					}
					associatedRepGroup.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Auto-generated from the IntegrationDefinition relation.
		/// </summary>
		/// <remarks>This property has a matching <see cref="LoadSpan"/> property to inidicate 
		/// if the value has been set or is considered clean.</remarks>
		[Auditable("Integration Source Definition", true, false, 3)]
		public virtual ConfigurationItemIntegrationDefinition IntegrationDefinition
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IntegrationDefinition.State == LoadSpanState.NeedsFill)
				{
					if (!LoadSpan.IntegrationDefinition.Load)
					{
						LogLazyLoad();
						LoadSpan.IntegrationDefinition.Load = true;
					}
					ConfigurationItemService.Fill((ConfigurationItem)this);
				}

				// Same placeholder rule as Type, using a blank, read-only
				// ConfigurationItemIntegrationDefinition.
				if (integrationDefinition == null)
				{
					integrationDefinition = new ConfigurationItemIntegrationDefinition();
					LoadSpan.IntegrationDefinition.Merge(integrationDefinition.LoadSpan);
					integrationDefinition.SetLoadSpan(LoadSpan.IntegrationDefinition);
					integrationDefinition.SetReadOnly();
				}
				return integrationDefinition;
			}
			set
			{
				VerifyIsEditable();

				ConfigurationItemIntegrationDefinition tempValue = value;

				if (IsLoading)
				{
					LoadSpan.IntegrationDefinition.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.IntegrationDefinition.State == LoadSpanState.NeedsFill || integrationDefinition != tempValue)
				{
					LoadSpan.IntegrationDefinition.SetState(LoadSpanState.Dirty);
				}

				integrationDefinition = tempValue;
				if (integrationDefinition != null)
				{
					if (integrationDefinition.LoadSpan != LoadSpan.IntegrationDefinition)
					{
						LoadSpan.IntegrationDefinition.Merge(integrationDefinition.LoadSpan);
						integrationDefinition.SetLoadSpan(LoadSpan.IntegrationDefinition);
					}
					// The assigned definition is locked for every holder of that instance.
					integrationDefinition.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Unlike the constructor, this keeps the given instance rather than building a new one, so
		/// state changes are seen by whoever else holds it. Null is refused. Relation entities
		/// already linked stay on the sub-spans of the previous span until they are assigned again.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// The base lock runs first, then every relation already held is locked too. Relations
		/// never read are skipped here. The getters create, and the setters accept, relation
		/// entities only in read-only form, so a relation read later is locked as well.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (type != null)
			{
				type.SetReadOnly();
			}
			if (status != null)
			{
				status.SetReadOnly();
			}
			if (primaryCustomerOwner != null)
			{
				primaryCustomerOwner.SetReadOnly();
			}
			if (primaryRepOwner != null)
			{
				primaryRepOwner.SetReadOnly();
			}
			if (customerVendor != null)
			{
				customerVendor.SetReadOnly();
			}
			if (companyVendor != null)
			{
				companyVendor.SetReadOnly();
			}
			if (repVendor != null)
			{
				repVendor.SetReadOnly();
			}
			if (associatedAsset != null)
			{
				associatedAsset.SetReadOnly();
			}
			if (associatedCustomer != null)
			{
				associatedCustomer.SetReadOnly();
			}
			if (associatedCompany != null)
			{
				associatedCompany.SetReadOnly();
			}
			if (associatedRep != null)
			{
				associatedRep.SetReadOnly();
			}
			if (associatedCustomerGroup != null)
			{
				associatedCustomerGroup.SetReadOnly();
			}
			if (associatedRepGroup != null)
			{
				associatedRepGroup.SetReadOnly();
			}
			if (integrationDefinition != null)
			{
				integrationDefinition.SetReadOnly();
			}
		}
	}
#pragma warning restore 1591
}
