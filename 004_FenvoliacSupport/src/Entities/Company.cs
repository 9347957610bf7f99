using System;
using System.Linq;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This object represents the properties and methods of a Company.
	/// </summary>
	[Serializable()]
	public class Company : CompanyBase, IAttachmentContainer, IGroupMember, IOthersToNotifyContainer, IVendor, IAssetContainer, IServiceContractContact, IServiceContractContainer
	{
		private GroupCollection groups;
		private CustomerCollection otherCustomersToNotify;
		protected SupportRepresentativeCollection otherRepsToNotify;
		private AssetCollection assets;
		protected ServiceContractCollection serviceContracts;
		protected CustomerCollection customers;
		protected CompanyCollection children;
		private string _assetsToReverse = string.Empty;

		/// <summary>
		/// This creates a new, empty instance of the Company object.
		/// </summary>
		public Company() : base(0)
		{
		}

		/// <summary>
		/// This fetches a Company object from the database based on its unique identifier.
		/// </summary>
		/// <param name="identifier">The primary key of the Company table.</param>
		public Company(int identifier) : base(identifier, new CompanyLoadSpan(false))
		{
		}

		/// <summary>
		/// This fetches a Company object from the database based on its unique identifier.
		/// </summary>
		/// <param name="identifier">The primary key of the Company table.</param>
		/// <param name="companyLoadSpan">The LoadSpan data structure which specifies relationships to fetch with this object.</param>
		public Company(int identifier, CompanyLoadSpan companyLoadSpan) : base(identifier, companyLoadSpan)
		{
		}

		/// <summary>
		/// A property as seen by services. Must be overridden because actual property is not virtual.
		/// </summary>
		public string DisplayName
		{
			get { return Name; }
		}

		/// <summary>
		/// This property represents the collection of groups within this company.
		/// </summary>
		[Auditable("group", false, false, false, true, 9)]
		public GroupCollection Groups
		{
			// Lazy loading runs only for a saved company that is not being hydrated and whose
			// groups span is still Unloaded. CompanyService.Fill fetches every relationship whose
			// Load flag is set, so the flag is set before the call.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.Groups.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.Groups.Load)
					{
						// Logged only when no caller asked for groups up front. Later reads see
						// Load already true and skip the log.
						LogLazyLoad();
						LoadSpan.Groups.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == groups)
				{
					// Callers never get null. A new company, or one with no groups, gets an empty
					// collection.
					groups = new GroupCollection();
					// Merge first so span settings on the new collection are kept. Then the
					// collection shares the company's span, so changes to one show in the other.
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

				// Marking as dirty if not loading (hydrating/backup)
				GroupCollection actualValue = value;
				// Values assigned while hydrating count as Loaded, not Dirty, so fetched data is
				// not seen as an edit. Outside hydration, a span that was still Unloaded or a
				// different instance marks it Dirty. Reassigning the same instance does not.
				if (IsLoading)
				{
					LoadSpan.Groups.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.Groups.State || groups != value)
				{
					LoadSpan.Groups.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				groups = actualValue;
				// Null is accepted. The span is Dirty or Loaded then, so the getter returns a
				// fresh empty collection instead of fetching.
				if (null != groups)
				{
					// A collection from elsewhere is moved onto this company's span. One that
					// already shares it is left alone.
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

		/// <summary>
		/// This property represents the collection of CustomersToNotify within this company.
		/// </summary>
		[Auditable("Others to Notify", false, false, false, true, 10)]
		public CustomerCollection OtherCustomersToNotify
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.OtherCustomersToNotify.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.OtherCustomersToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherCustomersToNotify.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == otherCustomersToNotify)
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
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				CustomerCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.OtherCustomersToNotify.State || otherCustomersToNotify != value)
				{
					LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				otherCustomersToNotify = actualValue;
				if (null != otherCustomersToNotify)
				{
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

		/// <summary>
		/// This property represents the collection of OtherSupportRepsToNotify within this company.
		/// </summary>
		[Auditable("Others to Notify", false, false, false, true, 38)]
		public SupportRepresentativeCollection OtherRepsToNotify
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.OtherRepsToNotify.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.OtherRepsToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherRepsToNotify.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == otherRepsToNotify)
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
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				SupportRepresentativeCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.OtherRepsToNotify.State || otherRepsToNotify != value)
				{
					LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				otherRepsToNotify = actualValue;
				if (null != otherRepsToNotify)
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

		/// <summary>
		/// This property represents the collection of Assets within this company.
		/// </summary>
		[Auditable("Assets", true, false, false, true, 11)]
		public AssetCollection Assets
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.Assets.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.Assets.Load)
					{
						LogLazyLoad();
						LoadSpan.Assets.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == assets)
				{
					assets = new AssetCollection();
					LoadSpan.Assets.Merge(assets.LoadSpan);
					assets.LoadSpan = LoadSpan.Assets;
					assets.IsListItemsReadOnly = true;
					if (IsReadOnly)
						assets.IsReadOnly = true;
				}

				return assets;
			}
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				AssetCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.Assets.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.Assets.State || assets != value)
				{
					LoadSpan.Assets.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				assets = actualValue;
				if (null != assets)
				{
					if (assets.LoadSpan != LoadSpan.Assets)
					{
						LoadSpan.Assets.Merge(assets.LoadSpan);
						assets.LoadSpan = LoadSpan.Assets;
					}
					assets.IsListItemsReadOnly = true;
					if (IsReadOnly)
						assets.IsReadOnly = true;
				}

			}
		}
		/// <summary>
		/// This create a read-only property for the primaries contact name.  This allows UI components to show his info without
		/// the need to load the entire object.
		/// </summary>
		public string PrimaryContactName
		{
			get
			{
				return this.PrimaryContact.DisplayName;
			}
		}

		/// <summary>
		/// This property represents the collection of ServiceContracts within this company.
		/// </summary>
		[Auditable("Service Contracts", false, false, false, true, 33)]
		public ServiceContractCollection ServiceContracts
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.ServiceContracts.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.ServiceContracts.Load)
					{
						LogLazyLoad();
						LoadSpan.ServiceContracts.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == serviceContracts)
				{
					serviceContracts = new ServiceContractCollection();
					LoadSpan.ServiceContracts.Merge(serviceContracts.LoadSpan);
					serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
					serviceContracts.IsListItemsReadOnly = true;
					if (IsReadOnly)
						serviceContracts.IsReadOnly = true;
				}

				return serviceContracts;
			}
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				ServiceContractCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.ServiceContracts.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.ServiceContracts.State || serviceContracts != value)
				{
					LoadSpan.ServiceContracts.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				serviceContracts = actualValue;
				if (null != serviceContracts)
				{
					if (serviceContracts.LoadSpan != LoadSpan.ServiceContracts)
					{
						LoadSpan.ServiceContracts.Merge(serviceContracts.LoadSpan);
						serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
					}
					serviceContracts.IsListItemsReadOnly = true;
					if (IsReadOnly)
						serviceContracts.IsReadOnly = true;
				}

			}
		}

		/// <summary>
		/// This property represents the collection of Customers within this company.
		/// </summary>
		[Auditable("Customers", false, false, false, true, 35)]
		public CustomerCollection Customers
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.Customers.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.Customers.Load)
					{
						LogLazyLoad();
						LoadSpan.Customers.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == customers)
				{
					customers = new CustomerCollection();
					LoadSpan.Customers.Merge(customers.LoadSpan);
					customers.LoadSpan = LoadSpan.Customers;
					customers.IsListItemsReadOnly = true;
					if (IsReadOnly)
						customers.IsReadOnly = true;
				}

				return customers;
			}
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				CustomerCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.Customers.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.Customers.State || customers != value)
				{
					LoadSpan.Customers.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				customers = actualValue;
				if (null != customers)
				{
					if (customers.LoadSpan != LoadSpan.Customers)
					{
						LoadSpan.Customers.Merge(customers.LoadSpan);
						customers.LoadSpan = LoadSpan.Customers;
					}
					customers.IsListItemsReadOnly = true;
					if (IsReadOnly)
						customers.IsReadOnly = true;
				}

			}
		}

		/// <summary>
		/// This property represents the collection of Children within this company.
		/// </summary>
		[Auditable("Children", false, false, false, true, 37)]
		public CompanyCollection Children
		{
			// Same lazy-load and null rules as Groups.
			get
			{
				// Lazy load logic
				if (false == IsLoading && false == IsNew && LoadSpanState.Unloaded == LoadSpan.Children.State)
				{
					// Log a lazy load if the CLSA was not explicitly set
					if (false == LoadSpan.Children.Load)
					{
						LogLazyLoad();
						LoadSpan.Children.Load = true;
					}

					//
					// Fetch the data
					//
					CompanyService.Fill(this);
				}

				// Initialize the member variable if not already instantiated
				if (null == children)
				{
					children = new CompanyCollection();
					LoadSpan.Children.Merge(children.LoadSpan);
					children.LoadSpan = LoadSpan.Children;
					children.IsListItemsReadOnly = true;
					if (IsReadOnly)
						children.IsReadOnly = true;
				}

				return children;
			}
			// Same dirty-tracking and span-sharing rules as the Groups setter.
			set
			{
				VerifyIsEditable();

				// Marking as dirty if not loading (hydrating/backup)
				CompanyCollection actualValue = value;
				if (IsLoading)
				{
					LoadSpan.Children.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpanState.Unloaded == LoadSpan.Children.State || children != value)
				{
					LoadSpan.Children.SetState(LoadSpanState.Dirty);
				}

				// Assign the new value
				children = actualValue;
				if (null != children)
				{
					if (children.LoadSpan != LoadSpan.Children)
					{
						LoadSpan.Children.Merge(children.LoadSpan);
						children.LoadSpan = LoadSpan.Children;
					}
					children.IsListItemsReadOnly = true;
					if (IsReadOnly)
						children.IsReadOnly = true;
				}

			}
		}

		/// <summary>
		/// A property for getting the company's parent ID without preloading the parent
		/// </summary>
		public int ParentID
		{
			get
			{
				return this.Parent.Identifier;
			}
		}

		/// <summary>
		/// A property for getting the company's highest level parent
		/// </summary>
		public Company Root
		{
			get
			{
				// Fetches fresh copies by identifier instead of walking this instance's own Parent
				// chain. A parent that reports IsNew is treated as "no parent".
				Company rootCompany = new Company(this.Identifier, this.LoadSpan);
				rootCompany.Parent = new Company(this.Parent.Identifier, this.LoadSpan.Parent);

				// If this company's identifier does not give a saved company, the result is a
				// blank Company, not null.
				if (rootCompany.IsNew)
				{
					return new Company();
				}

				// If the parent is new this is the root company
				else if (rootCompany.Parent.IsNew)
				{
					// A company with no parent is its own root, so this instance itself is
					// returned.
					return this;
				}
				// Else continue recursion through its parents until we find the root
				else
				{
					// Each ancestor fetched below must bring its parent reference, or the loop
					// could not test it.
					rootCompany.LoadSpan.ParentID.Load = true;
					// One fetch per level. For 3 -> 2 -> 1 -> none, this loads 2, then 1, and
					// stops because 1's parent is new.
					while (!rootCompany.Parent.IsNew)
					{
						rootCompany = new Company(rootCompany.Parent.Identifier, rootCompany.LoadSpan);
					}
				}
				return rootCompany;
			}
		}

		public string AssetsToReverse
		{
			get { return _assetsToReverse; }
			set { _assetsToReverse = value; }
		}

		/// <summary>
		/// Copies only the identifier, name and service contracts. Everything else comes from the
		/// database fetch in the constructor.
		/// </summary>
		public static explicit operator Company(Fenvolia.cSupport.WebServices.Entities.Company webServiceCompany)
		{
			Company company = new Company(webServiceCompany.Identifier);
			company.Name = webServiceCompany.Name;
			// A missing or empty list keeps the contracts from the database. A non-empty list
			// replaces them.
			if (webServiceCompany.ServiceContracts != null && webServiceCompany.ServiceContracts.Count > 0)
			{
				// The setter marks the span Dirty, so the getter calls in the loop add to this new
				// collection without fetching.
				company.ServiceContracts = new ServiceContractCollection();
				foreach (Fenvolia.cSupport.WebServices.Entities.ServiceContract webServiceContract in webServiceCompany.ServiceContracts)
				{
					company.ServiceContracts.Add((ServiceContract)webServiceContract);
				}
			}

			return company;
		}

		/// <summary>
		/// Copies the editable scalar fields over the values fetched for the same identifier.
		/// </summary>
		public static explicit operator Company(Fenvolia.cSupport.Api.Entities.Company apiCompany)
		{
			Company company = new Company(apiCompany.Identifier);
			company.Name = apiCompany.Name;
			company.Number = apiCompany.Number;
			company.Phone = apiCompany.Phone;
			company.Location = apiCompany.Location;
			company.Industry = apiCompany.Industry;
			company.Region = apiCompany.Region;
			company.Comments = apiCompany.Comments;
			company.StreetAddress1 = apiCompany.StreetAddress1;
			company.StreetAddress2 = apiCompany.StreetAddress2;
			company.StreetAddress3 = apiCompany.StreetAddress3;
			company.StreetAddressCity = apiCompany.StreetAddressCity;
			company.StreetAddressState = apiCompany.StreetAddressState;
			company.StreetAddressPostalCode = apiCompany.StreetAddressPostalCode;
			company.StreetAddressCountry = apiCompany.StreetAddressCountry;

			// Only a positive identifier counts as a reference. Otherwise the contact is cleared,
			// overwriting any fetched one.
			if (null != apiCompany.PrimaryContact && apiCompany.PrimaryContact.Identifier > 0)
			{
				company.PrimaryContact = new Customer(apiCompany.PrimaryContact.Identifier);
			}
			else
			{
				company.PrimaryContact = null;
			}
			// Same rule as the primary contact: identifiers of zero or below clear the group.
			if (null != apiCompany.PrimaryGroup && apiCompany.PrimaryGroup.Identifier > 0)
			{
				company.PrimaryGroup = new Group(apiCompany.PrimaryGroup.Identifier);
			}
			else
			{
				company.PrimaryGroup = null;
			}
			return company;
		}


		/// <summary>
		/// This is an internal method used by services.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only collections created so far are marked here. Ones created later turn read-only
			// in their getters through the IsReadOnly check.
			base.SetReadOnly();

			if (null != groups)
				groups.IsReadOnly = true;

			if (null != otherCustomersToNotify)
				otherCustomersToNotify.IsReadOnly = true;

			if (null != assets)
				assets.IsReadOnly = true;

			if (null != serviceContracts)
				serviceContracts.IsReadOnly = true;

			if (null != customers)
				customers.IsReadOnly = true;
		}

		/// <summary>
		/// This will get a string representation of the object.
		/// </summary>
		/// <returns>A string value of the object.</returns>
		public override string ToString()
		{
			// Flags Name for loading so reading it brings the name along with any fetch.
			LoadSpan.Name.Load = true;
			return Name;
		}



		#region IVendor Members

		public string VendorInfo
		{
			get
			{
				// Format is "identifier:entity type number". Company 42 gives "42:" followed by
				// the numeric value of EntityTypes.Company.
				return String.Format("{0}:{1}", this.Identifier, EntityTypes.Company);
			}
		}

		public string DisplayNameAndVendorType
		{
			get
			{
				// A company named "Main Office" gives "Main Office (Company)".
				return string.Format("{0} ({1})", this.DisplayName, "Company");
			}
		}

		#endregion


		#region IServiceContractContact Members


		public string EmailAddress
		{
			get
			{
				// The company's address for service contracts is its primary contact's address.
				return this.PrimaryContact.EmailAddress;
			}
		}

		public string ContactDisplayName
		{
			get 
			{ 
				return this.PrimaryContactName; 
			}
		}

		public Fenvolia.cSupport.Entities.EntityTypes ContactEntityType
		{
			get { return Fenvolia.cSupport.Entities.EntityTypes.Company; }
		}

		public string CompanyName
		{
			get { return this.Name; }
		}

		public string ContactInfo
		{
			get
			{
				// Pairs the primary contact's identifier with the Company entity type, unlike
				// VendorInfo, which uses the company's own identifier.
				return String.Format("{0}:{1}", this.PrimaryContact.Identifier, EntityTypes.Company);
			}
		}

		#endregion

		public int CompanyIdentifier
		{
			get { return this.Identifier; }
		}
	}
}
