/*
 * Wraps a configuration item record with display helpers, lazily loaded related lists and an HTML
 * summary of its operating hours. The notify, relationship and group collections each share one
 * load span object with the item's own span, so the state set by a getter or setter (Unloaded,
 * Loaded, Dirty) is held in a single place. Getters on a saved item that is not mid-load ask
 * ConfigurationItemService.Fill to fetch an unloaded list, then fall back to an empty collection.
 * Read-only status flows from the item to those four collections, both when one is created and
 * through SetReadOnly.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// DisplayName, ToString and the custom-field Number all resolve to Name.
	/// </summary>
	public class ConfigurationItem : ConfigurationItemBase, IGroupMember, IOthersToNotifyContainer, IAttachmentContainer, ICorrespondenceContainer, ICustomFieldContainer
	{
		/// <summary>
		/// These backing fields stay null until a getter creates a collection or a setter assigns
		/// one; SetReadOnly only touches the ones already non-null.
		/// </summary>
		protected CustomerCollection otherCustomersToNotify;
		protected SupportRepresentativeCollection otherRepsToNotify;
		protected ConfigurationItemRelationshipMapCollection relationships;
		protected GroupCollection groups;
		protected CustomFieldValueCollection customFields;

		public String DisplayName
		{
			get
			{
				return Name;
			}
		}

		[Auditable("Owner", true, false, 4)]
		public String PrimaryOwnerDisplayName
		{
			// The primary customer owner wins over the primary rep owner; an owner still marked
			// IsNew counts as not set, and with neither set the result is an empty string.
			get
			{
				if (!PrimaryCustomerOwner.IsNew)
					return PrimaryCustomerOwner.DisplayName;

				if (!PrimaryRepOwner.IsNew)
					return primaryRepOwner.DisplayName;

				return String.Empty;
			}
		}

		/// <summary>
		/// Uses either the EmailAddress of the Primary Customer Owner, 
		/// or of the Primary Rep Owner, depending on what is filled in.
		/// </summary>
		public String PrimaryOwnerEmailAddress
		{
			// Same precedence as PrimaryOwnerDisplayName, so the address comes from the same owner
			// whose name is shown; empty string when both owners are IsNew.
			get
			{
				if (!PrimaryCustomerOwner.IsNew)
					return PrimaryCustomerOwner.EmailAddress;

				if (!PrimaryRepOwner.IsNew)
					return primaryRepOwner.EmailAddress;

				return String.Empty;
			}
		}

		[Auditable("Vendor", true, false, 5)]
		public String VendorDisplayName
		{
			// Vendors are checked in the order customer, company, rep, and the first that is not
			// IsNew wins, so an item with both a customer and a company vendor shows the customer.
			get
			{
				if (!CustomerVendor.IsNew)
					return CustomerVendor.DisplayName;

				if (!CompanyVendor.IsNew)
					return CompanyVendor.DisplayName;

				if (!RepVendor.IsNew)
					return RepVendor.DisplayName;

				return String.Empty;
			}
		}

		/// <summary>
		/// Uses either the EmailAddress of the Customer Vendor, 
		/// or of the Company or Rep Vendor, depending on what is filled in.
		/// </summary>
		public String VendorEmailAddress
		{
			// Uses the same customer, company, rep order as VendorDisplayName, so the name and the
			// address come from the same vendor.
			get
			{
				if (!CustomerVendor.IsNew)
					return CustomerVendor.EmailAddress;

				if (!CompanyVendor.IsNew)
					return CompanyVendor.EmailAddress;

				if (!RepVendor.IsNew)
					return RepVendor.EmailAddress;

				return String.Empty;
			}
		}

		[Auditable("Associated Item", true, false, 6)]
		public String AssociatedItemDisplayName
		{
			// Checks six possible associations in a fixed order (asset, company, customer, rep,
			// customer group, rep group) and returns the first that is not IsNew; empty string
			// when none is set.
			get
			{
				if (!AssociatedAsset.IsNew)
					return AssociatedAsset.DisplayName;

				if (!AssociatedCompany.IsNew)
					return AssociatedCompany.DisplayName;

				if (!AssociatedCustomer.IsNew)
					return AssociatedCustomer.DisplayName;

				if (!AssociatedRep.IsNew)
					return AssociatedRep.DisplayName;

				if (!AssociatedCustomerGroup.IsNew)
					return AssociatedCustomerGroup.DisplayName;

				if (!AssociatedRepGroup.IsNew)
					return AssociatedRepGroup.DisplayName;

				return String.Empty;
			}
		}

		public CustomerCollection OtherCustomersToNotify
		{
			get
			{
				// A lazy load happens only for a saved item outside of loading whose span is still
				// Unloaded; Load is set to true before Fill runs, and LogLazyLoad is called only
				// when that flag was not already set.
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.OtherCustomersToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherCustomersToNotify.Load = true;
					}

					ConfigurationItemService.Fill(this);
				}

				// With no stored collection (a new item, or Fill left it null) an empty one is
				// created; its own span is merged into the item's span and then replaced by it, so
				// collection and item read and write one span object.
				if (otherCustomersToNotify == null)
				{
					otherCustomersToNotify = new CustomerCollection();
					LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
					otherCustomersToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
					otherCustomersToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly)
						otherCustomersToNotify.IsReadOnly = true;
				}

				return otherCustomersToNotify;
			}
			set
			{
				VerifyIsEditable();

				CustomerCollection newValue = value;
				// During loading the list is marked Loaded; otherwise it becomes Dirty when it was
				// never loaded or when a different collection instance is assigned. Reassigning
				// the same instance to an already loaded list leaves the state unchanged.
				if (IsLoading)
				{
					LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded
					|| otherCustomersToNotify != newValue)
				{
					LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
				}

				otherCustomersToNotify = newValue;
				if (otherCustomersToNotify != null)
				{
					// A collection that already carries the item's span is left as is; any other
					// has its span merged into the item's span and then replaced by it.
					if (otherCustomersToNotify.LoadSpan != LoadSpan.OtherCustomersToNotify)
					{
						LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
						otherCustomersToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
					}

					otherCustomersToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly)
						otherCustomersToNotify.IsReadOnly = true;
				}
			}
		}

		public SupportRepresentativeCollection OtherRepsToNotify
		{
			// Same lazy-load, create and span-sharing steps as OtherCustomersToNotify, applied to
			// the support representatives to notify.
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.OtherRepsToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherRepsToNotify.Load = true;
					}

					ConfigurationItemService.Fill(this);
				}

				if (otherRepsToNotify == null)
				{
					otherRepsToNotify = new SupportRepresentativeCollection();
					LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
					otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
					otherRepsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly)
						otherRepsToNotify.IsReadOnly = true;
				}

				return otherRepsToNotify;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentativeCollection newValue = value;
				if (IsLoading)
				{
					LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded
					|| otherRepsToNotify != newValue)
				{
					LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Dirty);
				}

				otherRepsToNotify = newValue;
				if (otherRepsToNotify != null)
				{
					if (otherRepsToNotify.LoadSpan != LoadSpan.OtherRepsToNotify)
					{
						LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
						otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
					}

					otherRepsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly)
						otherRepsToNotify.IsReadOnly = true;
				}
			}
		}

		[Auditable("Relationships", true, false, false, true, 17)]
		public ConfigurationItemRelationshipMapCollection Relationships
		{
			// Follows the same lazy-load and span rules as the notify lists, but the relationship
			// collection is never given IsListItemsReadOnly, neither here nor in the setter.
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.Relationships.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Relationships.Load)
					{
						LogLazyLoad();
						LoadSpan.Relationships.Load = true;
					}

					ConfigurationItemService.Fill(this);
				}

				if (relationships == null)
				{
					relationships = new ConfigurationItemRelationshipMapCollection();
					LoadSpan.Relationships.Merge(relationships.LoadSpan);
					relationships.LoadSpan = LoadSpan.Relationships;
					if (IsReadOnly)
						relationships.IsReadOnly = true;
				}

				return relationships;
			}
			set
			{
				VerifyIsEditable();

				ConfigurationItemRelationshipMapCollection newValue = value;
				if (IsLoading)
				{
					LoadSpan.Relationships.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Relationships.State == LoadSpanState.Unloaded
					|| relationships != newValue)
				{
					LoadSpan.Relationships.SetState(LoadSpanState.Dirty);
				}

				relationships = newValue;
				if (relationships != null)
				{
					if (relationships.LoadSpan != LoadSpan.Relationships)
					{
						LoadSpan.Relationships.Merge(relationships.LoadSpan);
						relationships.LoadSpan = LoadSpan.Relationships;
					}

					if (IsReadOnly)
						relationships.IsReadOnly = true;
				}
			}
		}

		[Auditable("Group Membership", true, false, false, true, 16)]
		public GroupCollection Groups
		{
			// Same lazy-load, span-sharing and read-only steps as OtherCustomersToNotify, applied
			// to the item's group memberships.
			get
			{
				if (!IsLoading
					&& !IsNew
					&& LoadSpan.Groups.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Groups.Load)
					{
						LogLazyLoad();
						LoadSpan.Groups.Load = true;
					}

					ConfigurationItemService.Fill(this);
				}

				if (groups == null)
				{
					groups = new GroupCollection();
					LoadSpan.Groups.Merge(groups.LoadSpan);
					groups.LoadSpan = LoadSpan.Groups;
					groups.IsListItemsReadOnly = true;
					if (IsReadOnly)
						groups.IsReadOnly = true;
				}

				return groups;
			}
			set
			{
				VerifyIsEditable();

				GroupCollection newValue = value;
				if (IsLoading)
				{
					LoadSpan.Groups.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Groups.State == LoadSpanState.Unloaded
					|| groups != newValue)
				{
					LoadSpan.Groups.SetState(LoadSpanState.Dirty);
				}

				groups = newValue;
				if (groups != null)
				{
					if (groups.LoadSpan != LoadSpan.Groups)
					{
						LoadSpan.Groups.Merge(groups.LoadSpan);
						groups.LoadSpan = LoadSpan.Groups;
					}

					groups.IsListItemsReadOnly = true;
					if (IsReadOnly)
						groups.IsReadOnly = true;
				}
			}
		}

		[Auditable("Hours of Operation", 12)]
		public String HoursOfOperation
		{
			// CriticalDaysOfOperation is a day bit mask: 1 Sunday, 2 Monday, 4 Tuesday, and so on
			// up to 64 Saturday, while exactly 128 prints 24/7. For example 34 (2 + 32) yields a
			// Monday line and a Friday line, each indented with five non-breaking spaces and ended
			// with a line break. A value such as 129 fails the equality test, so only its day bits
			// are printed; 0 leaves hours empty and the output reads Unspecified.
			get
			{
				String hours = String.Empty;
				if (CriticalDaysOfOperation == 128)
				{
					hours = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;24/7";
				}
				else
				{
					if ((CriticalDaysOfOperation & 1) > 0)
					{
						hours = String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Sunday {0} - {1}<br />", GetTimeDisplay(SundayStartTime), GetTimeDisplay(SundayEndTime));
					}
					if ((CriticalDaysOfOperation & 2) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Monday  {0} - {1}<br />", GetTimeDisplay(MondayStartTime), GetTimeDisplay(MondayEndTime));
					}
					if ((CriticalDaysOfOperation & 4) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Tuesday {0} - {1}<br />", GetTimeDisplay(TuesdayStartTime), GetTimeDisplay(TuesdayEndTime));
					}
					if ((CriticalDaysOfOperation & 8) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Wednesday {0} - {1}<br />", GetTimeDisplay(WednesdayStartTime), GetTimeDisplay(WednesdayEndTime));
					}
					if ((CriticalDaysOfOperation & 16) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Thursday {0} - {1}<br />", GetTimeDisplay(ThursdayStartTime), GetTimeDisplay(ThursdayEndTime));
					}
					if ((CriticalDaysOfOperation & 32) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Friday {0} - {1}<br />", GetTimeDisplay(FridayStartTime), GetTimeDisplay(FridayEndTime));
					}
					if ((CriticalDaysOfOperation & 64) > 0)
					{
						hours +=  String.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Saturday {0} - {1}<br />", GetTimeDisplay(SaturdayStartTime), GetTimeDisplay(SaturdayEndTime));
					}
				}
				// Whichever branch ran, the text is wrapped in an inline div that starts with a
				// line break.
				return String.Format("<div style=\"display:inline;\"><br />{0}</div>", (String.IsNullOrEmpty(hours)) ? "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Unspecified" : hours);
			}
		}

		[Auditable("Others to Notify", true, false, false, true, 15)]
		public List<IOthersToNotify> OthersToNotify
		{
			get
			{
				// Customers are added before reps; reading both properties can trigger up to two
				// lazy fills.
				List<IOthersToNotify> list = new List<IOthersToNotify>();
				foreach (Customer c in OtherCustomersToNotify)
				{
					list.Add(c);
				}

				foreach (SupportRepresentative rep in OtherRepsToNotify)
				{
					list.Add(rep);
				}

				return list;
			}
		}

		public ConfigurationItem() : base(0)
		{
		}

		public ConfigurationItem(Int32 identifier) : base(identifier, new ConfigurationItemLoadSpan(false))
		{ }

		public ConfigurationItem(Int32 identifier, ConfigurationItemLoadSpan configurationItemLoadSpan) : base(identifier, configurationItemLoadSpan)
		{ }

		public static explicit operator ConfigurationItem(Fenvolia.cSupport.WebServices.Entities.ConfigurationItem webServiceConfigurationItem)
		{
			// Only identifier, name and description are copied; a type is attached only when the
			// web service item has one with a positive identifier, and it is built with a span
			// whose Name.Load is set to true.
			ConfigurationItem configurationItem = new ConfigurationItem(webServiceConfigurationItem.Identifier);
			configurationItem.Name = webServiceConfigurationItem.Name;
			configurationItem.Description = webServiceConfigurationItem.Description;

			if (webServiceConfigurationItem.Type != null && webServiceConfigurationItem.Type.Identifier > 0)
			{
				ConfigurationItemTypeLoadSpan span = new ConfigurationItemTypeLoadSpan(false);
				span.Name.Load = true;

				configurationItem.Type = new ConfigurationItemType(webServiceConfigurationItem.Type.Identifier, span);
			}

			return configurationItem;
		}

		internal override void SetReadOnly()
		{
			// The base runs first, then each related collection that already exists is marked
			// read-only; collections created later pick up IsReadOnly in their getters.
			base.SetReadOnly();

			if (otherCustomersToNotify != null)
				otherCustomersToNotify.IsReadOnly = true;

			if (otherRepsToNotify != null)
				otherRepsToNotify.IsReadOnly = true;

			if (relationships != null)
				relationships.IsReadOnly = true;

			if (groups != null)
				groups.IsReadOnly = true;
		}

		public override string ToString()
		{
			return Name;
		}

		#region ICorrespondenceContainer Members

		/// <summary>
		/// Reached only through an ICorrespondenceContainer reference and returns an empty string,
		/// while the public Number used for custom fields returns Name.
		/// </summary>
		string ICorrespondenceContainer.Number
		{
			get { return String.Empty; }
		}
		
		#endregion

		/// <summary>
		/// Turns a stored integer of the form HHMM into today's date plus that many hours and
		/// minutes, formatted with the current culture's short time pattern; 930 adds 9 hours and
		/// 30 minutes, shown as 9:30 AM under en-US.
		/// </summary>
		private string GetTimeDisplay(int time)
		{
			DateTime d = DateTime.Today;
			double temp = GetHours(time);

			if (temp != 0)
				d = d.AddHours(temp);

			temp = GetMinutes(time);
			if (temp != 0)
				d = d.AddMinutes(temp);

			return d.ToShortTimeString();
		}

		private double GetHours(int timeStored)
		{
			// Hours come from the leading digits: one or two digits mean 0 hours, three digits use
			// the first digit (930 gives 9), four use the first two (1745 gives 17).
			if (timeStored == 0)
			    return 0;
			
			string temp = timeStored.ToString();
			if (temp.Length == 1 || temp.Length == 2)
				temp = "0";
			else if (temp.Length == 3)
				temp = temp.Substring(0, 1);
			else
				temp = temp.Substring(0, 2);

			return Convert.ToDouble(temp);
		}

		#region ICustomFieldContainer Members

		/// <summary>
		/// A configuration item has no number of its own; its name stands for it wherever a custom
		/// field container is shown by number.
		/// </summary>
		public string Number
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		/// <summary>
		/// The item's custom field values (CONFIGURATION_ITEM_CUSTOM_FIELDS), read on first use;
		/// an item not saved yet starts with an empty collection.
		/// </summary>
		public CustomFieldValueCollection CustomFields
		{
			get
			{
				if (this.customFields == null)
				{
					this.customFields = this.IsNew
						? new CustomFieldValueCollection()
						: CustomFieldValueCollectionService.Get(this, new CustomFieldValueLoadSpan(true));
				}
				return this.customFields;
			}
			// The setter stores the collection directly, without VerifyIsEditable or any load span
			// state change.
			set { this.customFields = value; }
		}

		#endregion

		private double GetMinutes(int timeStored)
		{
			// Minutes come from the trailing digits: one or two digits are the minutes themselves
			// (45 gives 45), three digits drop the first (930 gives 30), four drop the first two
			// (1745 gives 45).
			if (timeStored == 0)
			    return 0;

			string temp = timeStored.ToString();
			if (temp.Length == 1 || temp.Length == 2)
				temp = temp.Substring(0);
			else if (temp.Length == 3)
				temp = temp.Substring(1);
			else if (temp.Length == 4)
				temp = temp.Substring(2);

			return Convert.ToDouble(temp);
		}
	}
}
