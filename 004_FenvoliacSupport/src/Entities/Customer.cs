/*
 * Represents a customer on top of the generated CustomerBase, adding six related collections, a
 * display name, conversions from two external customer shapes, and the members needed by its
 * approver, vendor, notification and service-contract interfaces. Every collection property
 * follows one pattern. For a saved customer outside a load, the getter asks CustomerService.Fill
 * for the member while its span is Unloaded, then creates an empty collection if none exists and
 * binds it to the customer's span. The setter records Loaded or Dirty state. SetReadOnly cascades
 * read-only mode to the collections already created, and getters apply it to ones created later.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities
{
    public class Customer : Generated.CustomerBase, IGroupMember, IApprover, ICorrespondenceContainer, IOthersToNotifyContainer, IVendor, IAssetContainer, IOthersToNotify, IServiceContractContact, IServiceContractContainer
    {
        /// <summary>
        /// Backing fields for the collection properties. Each stays null until its getter or setter
        /// runs, and SetReadOnly only touches the non-null ones.
        /// </summary>
        GroupCollection groups;
        CustomerCollection otherCustomersToNotify;
        SupportRepresentativeCollection otherRepsToNotify;
        AssetCollection assets;
        /// <summary>
        /// Protected, unlike the fields above, so derived classes can reach the service contract
        /// and company collections directly.
        /// </summary>
        protected ServiceContractCollection serviceContracts;
        protected CompanyCollection companies;

        /// <summary>
        /// Joins whichever of FirstName and LastName are non-empty. "Ann" and "Lee" give "Ann Lee",
        /// "Ann" and "" give "Ann", "" and "Lee" give "Lee", and two empty names give an empty
        /// string.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Flags DisplayName as requested in the load span before the name parts are read.
                LoadSpan.DisplayName.Load = true;
                if (FirstName.Length > 0 && LastName.Length > 0)
                {
                    return FirstName + " " + LastName;
                }
                else if (FirstName.Length > 0)
                {
                    return FirstName;
                }
                else if (LastName.Length > 0)
                {
                    return LastName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Backing store for AssetsToReverse. It starts empty, and no load span tracks it.
        /// </summary>
        private string _assetsToReverse = string.Empty;

        [Auditable("Groups", false, false, false, true, 22)]
        public GroupCollection Groups
        {
            get
            {
                // A lazy fill happens only for a saved customer, only outside a load in progress,
                // and only while the Groups span is still Unloaded.
                if (!IsLoading && !IsNew && LoadSpan.Groups.State == LoadSpanState.Unloaded)
                {
                    // Setting Load before Fill marks this member as requested. LogLazyLoad runs
                    // only when nothing had asked for the member beforehand.
                    if (!LoadSpan.Groups.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Groups.Load = true;
                    }
                    // Fill is still called when Load was already set, as long as the state is
                    // Unloaded.
                    CustomerService.Fill(this);
                }

                // While the field is still null, for example on a new customer or after null was
                // assigned, an empty collection is created, so this getter never returns null.
                if (groups == null)
                {
                    groups = new GroupCollection();
                    // The new collection's span is merged into the customer's Groups span and then
                    // replaced by it. The customer and the collection then share one span object,
                    // so state changes made through either are seen by both.
                    LoadSpan.Groups.Merge(groups.LoadSpan);
                    groups.LoadSpan = LoadSpan.Groups;
                    // Items are always read-only through this collection. The collection itself
                    // becomes read-only only when the customer already is.
                    groups.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        groups.IsReadOnly = true;
                    }
                }

                return groups;
            }
            set
            {
                // The check runs before any span state or field changes.
                VerifyIsEditable();
                GroupCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Groups.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Groups.State == LoadSpanState.Unloaded || groups != newValue)
                {
                    // Outside a load, the span turns Dirty when the member was never loaded or the
                    // assigned collection differs from the current one. Assigning the same
                    // instance to a loaded member keeps its state.
                    LoadSpan.Groups.SetState(LoadSpanState.Dirty);
                }

                // Null is accepted. The next read of Groups then creates a fresh empty collection.
                groups = newValue;
                if (groups != null)
                {
                    // Only a collection not yet bound to this span is merged and rebound, so
                    // reassigning the same instance never merges the span into itself.
                    if (groups.LoadSpan != LoadSpan.Groups)
                    {
                        LoadSpan.Groups.Merge(groups.LoadSpan);
                        groups.LoadSpan = LoadSpan.Groups;
                    }
                    // Assigned collections get the same read-only settings as ones created by the
                    // getter.
                    groups.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        groups.IsReadOnly = true;
                    }
                }
            }
        }

        [Auditable("Others to Notify", false, false, false, true, 23)]
        public CustomerCollection OtherCustomersToNotify
        {
            get
            {
                // Same lazy-fill rule as Groups, driven by the OtherCustomersToNotify span.
                if (!IsLoading && !IsNew && LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.OtherCustomersToNotify.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.OtherCustomersToNotify.Load = true;
                    }
                    CustomerService.Fill(this);
                }

                if (otherCustomersToNotify == null)
                {
                    // The empty collection shares the customer's span, as in Groups, so later
                    // state changes land on the customer.
                    otherCustomersToNotify = new CustomerCollection();
                    LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
                    otherCustomersToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
                    otherCustomersToNotify.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        otherCustomersToNotify.IsReadOnly = true;
                    }
                }

                return otherCustomersToNotify;
            }
            set
            {
                VerifyIsEditable();
                // Same Loaded-or-Dirty tracking as the Groups setter.
                CustomerCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded || otherCustomersToNotify != newValue)
                {
                    LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
                }

                otherCustomersToNotify = newValue;
                if (otherCustomersToNotify != null)
                {
                    // Rebinding happens only for a collection carrying a different span.
                    if (otherCustomersToNotify.LoadSpan != LoadSpan.OtherCustomersToNotify)
                    {
                        LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
                        otherCustomersToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
                    }
                    otherCustomersToNotify.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        otherCustomersToNotify.IsReadOnly = true;
                    }
                }
            }
        }

        [Auditable("Others to Notify", false, false, false, true, 46)]
        public SupportRepresentativeCollection OtherRepsToNotify
        {
            get
            {
                // Same lazy-fill rule, driven by the OtherRepsToNotify span.
                if (!IsLoading && !IsNew && LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.OtherRepsToNotify.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.OtherRepsToNotify.Load = true;
                    }
                    CustomerService.Fill(this);
                }

                if (otherRepsToNotify == null)
                {
                    // Created empty and bound to the customer's span when nothing was filled or
                    // assigned.
                    otherRepsToNotify = new SupportRepresentativeCollection();
                    LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
                    otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
                    otherRepsToNotify.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        otherRepsToNotify.IsReadOnly = true;
                    }
                }

                return otherRepsToNotify;
            }
            set
            {
                VerifyIsEditable();
                // Same state rules as the other collection setters. Null is allowed and replaced
                // by an empty collection on the next read.
                SupportRepresentativeCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded || otherRepsToNotify != newValue)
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
                    {
                        otherRepsToNotify.IsReadOnly = true;
                    }
                }
            }
        }

        [Auditable("Assets", true, false, false, true, 24)]
        public AssetCollection Assets
        {
            get
            {
                // Same lazy-fill rule, driven by the Assets span.
                if (!IsLoading && !IsNew && LoadSpan.Assets.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Assets.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Assets.Load = true;
                    }
                    CustomerService.Fill(this);
                }

                if (assets == null)
                {
                    // An empty asset collection shares the Assets span, so changes made through it
                    // show on the customer.
                    assets = new AssetCollection();
                    LoadSpan.Assets.Merge(assets.LoadSpan);
                    assets.LoadSpan = LoadSpan.Assets;
                    assets.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        assets.IsReadOnly = true;
                    }
                }

                return assets;
            }
            set
            {
                VerifyIsEditable();
                // Same state tracking: Loaded during a load, Dirty for an unloaded member or a
                // different collection.
                AssetCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Assets.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Assets.State == LoadSpanState.Unloaded || assets != newValue)
                {
                    LoadSpan.Assets.SetState(LoadSpanState.Dirty);
                }

                assets = newValue;
                if (assets != null)
                {
                    if (assets.LoadSpan != LoadSpan.Assets)
                    {
                        LoadSpan.Assets.Merge(assets.LoadSpan);
                        assets.LoadSpan = LoadSpan.Assets;
                    }
                    assets.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        assets.IsReadOnly = true;
                    }
                }
            }
        }

        [Auditable("Service Contracts", false, false, false, true, 42)]
        public ServiceContractCollection ServiceContracts
        {
            get
            {
                // Same lazy-fill rule, driven by the ServiceContracts span.
                if (!IsLoading && !IsNew && LoadSpan.ServiceContracts.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ServiceContracts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.ServiceContracts.Load = true;
                    }
                    CustomerService.Fill(this);
                }

                if (serviceContracts == null)
                {
                    // Bound to the customer's ServiceContracts span, with read-only items.
                    serviceContracts = new ServiceContractCollection();
                    LoadSpan.ServiceContracts.Merge(serviceContracts.LoadSpan);
                    serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
                    serviceContracts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        serviceContracts.IsReadOnly = true;
                    }
                }

                return serviceContracts;
            }
            set
            {
                VerifyIsEditable();
                // Same state tracking as the other collection setters.
                ServiceContractCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.ServiceContracts.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.ServiceContracts.State == LoadSpanState.Unloaded || serviceContracts != newValue)
                {
                    LoadSpan.ServiceContracts.SetState(LoadSpanState.Dirty);
                }

                serviceContracts = newValue;
                if (serviceContracts != null)
                {
                    if (serviceContracts.LoadSpan != LoadSpan.ServiceContracts)
                    {
                        LoadSpan.ServiceContracts.Merge(serviceContracts.LoadSpan);
                        serviceContracts.LoadSpan = LoadSpan.ServiceContracts;
                    }
                    serviceContracts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        serviceContracts.IsReadOnly = true;
                    }
                }
            }
        }

        [Auditable("Companies", false, false, false, true, 45)]
        public CompanyCollection Companies
        {
            get
            {
                // Same lazy-fill rule, driven by the Companies span.
                if (!IsLoading && !IsNew && LoadSpan.Companies.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Companies.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Companies.Load = true;
                    }
                    CustomerService.Fill(this);
                }

                if (companies == null)
                {
                    // Bound to the customer's Companies span. The API conversion below adds to the
                    // collection returned here.
                    companies = new CompanyCollection();
                    LoadSpan.Companies.Merge(companies.LoadSpan);
                    companies.LoadSpan = LoadSpan.Companies;
                    companies.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companies.IsReadOnly = true;
                    }
                }

                return companies;
            }
            set
            {
                VerifyIsEditable();
                // Same state tracking. The API conversion assigns a new collection through this
                // setter.
                CompanyCollection newValue = value;

                // Define state for the New Value
                // Load Span values are only used to determine state, they are never directly set
                if (IsLoading)
                {
                    // In cases where no non LoadSpan attributes are set, we do not want this
                    // to result in a dirty Load Span (through setting of LoadSpan Dirty flags)
                    LoadSpan.Companies.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Companies.State == LoadSpanState.Unloaded || companies != newValue)
                {
                    LoadSpan.Companies.SetState(LoadSpanState.Dirty);
                }

                companies = newValue;
                if (companies != null)
                {
                    if (companies.LoadSpan != LoadSpan.Companies)
                    {
                        LoadSpan.Companies.Merge(companies.LoadSpan);
                        companies.LoadSpan = LoadSpan.Companies;
                    }
                    companies.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companies.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// A plain pass-through. Unlike the collection properties, it has no VerifyIsEditable check
        /// and no load-span state.
        /// </summary>
        public string AssetsToReverse
        {
            get
            {
                return _assetsToReverse;
            }
            set
            {
                _assetsToReverse = value;
            }
        }

        /// <summary>
        /// Cache for the audit view of AdditionalEmailAddresses.
        /// </summary>
        private List<string> additionalEmailAddressesForAudit;
        [Auditable("Additional Email Addresses", false, false, false, true, 56)]
        public List<string> AdditionalEmailAddressesForAudit
        {
            get
            {
                // Built only on first read, so later changes to AdditionalEmailAddresses do not
                // show in this list on the same instance.
                if (additionalEmailAddressesForAudit == null)
                {
                    // Splits on commas, drops empty pieces and does not trim. "p,,q" gives "p" and
                    // "q", while "p, q" gives "p" and " q".
                    additionalEmailAddressesForAudit = new List<string>(AdditionalEmailAddresses.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
                }
                return additionalEmailAddressesForAudit;
            }
        }
        #region Constructors
        /// <summary>
        /// Passes 0 as the identifier to the base constructor, without a load span.
        /// </summary>
        public Customer() : base(0) { }
        public Customer(int identifier) : base(identifier, new CustomerLoadSpan(false)) { }
        /// <summary>
        /// Builds a customer span from an approver's span and installs it with SetLoadSpan after
        /// the base constructor has run.
        /// </summary>
        public Customer(int identifier, IApproverLoadSpan approverLoadSpan) : base(identifier)
        {
            SetLoadSpan(new CustomerLoadSpan(approverLoadSpan));
        }
        /// <summary>
        /// Hands the caller's span straight to the base constructor.
        /// </summary>
        public Customer(int identifier, CustomerLoadSpan customerLoadSpan) : base(identifier, customerLoadSpan) { }
        #endregion

        #region Casting Operators
        /// <summary>
        /// Copies only the listed contact and permission fields from a web service customer. Every
        /// other member keeps what the identifier constructor gives it.
        /// </summary>
        public static explicit operator Customer(Fenvolia.cSupport.WebServices.Entities.Customer webServiceCustomer)
        {
            return new Customer(webServiceCustomer.Identifier)
            {
                FirstName = webServiceCustomer.FirstName,
                LastName = webServiceCustomer.LastName,
                EmailAddress = webServiceCustomer.EmailAddress,
                Location = webServiceCustomer.Location,
                Department = webServiceCustomer.Department,
                Phone = webServiceCustomer.Phone,
                IsVendor = webServiceCustomer.IsVendor,
                AllowedToSubmitPurchase = webServiceCustomer.AllowedToSubmitPurchase,
                AllowedToSelectVendor = webServiceCustomer.AllowedToSelectVendor,
                CanViewServiceCost = webServiceCustomer.CanViewServiceCost
            };
        }

        public static explicit operator Customer(Api.Entities.Customer apiCustomer)
        {
            // Copies scalar fields first, then rebuilds the related entities from their
            // identifiers.
            Customer customer = new Customer(apiCustomer.Identifier);
            customer.FirstName = apiCustomer.FirstName;
            customer.LastName = apiCustomer.LastName;
            customer.EmailAddress = apiCustomer.EmailAddress;
            customer.CustomerID = apiCustomer.CustomerID;
            customer.Location = apiCustomer.Location;
            customer.Department = apiCustomer.Department;
            customer.Phone = apiCustomer.Phone;
            customer.Cellular = apiCustomer.Cellular;
            customer.Manager = apiCustomer.Manager;
            customer.Title = apiCustomer.Title;
            customer.Comments = apiCustomer.Comments;
            customer.Address1 = apiCustomer.Address1;
            customer.Address2 = apiCustomer.Address2;
            customer.Address3 = apiCustomer.Address3;
            customer.City = apiCustomer.City;
            customer.AddressState = apiCustomer.AddressState;
            customer.PostalCode = apiCustomer.PostalCode;
            customer.Country = apiCustomer.Country;
            customer.Login = apiCustomer.Login;
            customer.ApprovedToAccessEUD = apiCustomer.ApprovedToAccessEUD;
            customer.SecondaryLogin = apiCustomer.SecondaryLogin;
            // Source is converted through its integer value, so the two enums must keep matching
            // numbers.
            customer.Source = (CustomerSource)(int)apiCustomer.Source;
            // Related entities are recreated as identifier-only objects, and only when the API
            // side gives an identifier above zero. A missing reference, or an identifier of 0 or
            // less, becomes null.
            if (apiCustomer.Company != null && apiCustomer.Company.Identifier > 0)
            {
                customer.Company = new Company(apiCustomer.Company.Identifier);
            }
            else
            {
                customer.Company = null;
            }
            // Same identifier rule as Company, for the primary group.
            if (apiCustomer.PrimaryGroup != null && apiCustomer.PrimaryGroup.Identifier > 0)
            {
                customer.PrimaryGroup = new Group(apiCustomer.PrimaryGroup.Identifier);
            }
            else
            {
                customer.PrimaryGroup = null;
            }
            // Same identifier rule, for the avatar image.
            if (apiCustomer.AvatarImage != null && apiCustomer.AvatarImage.Identifier > 0)
            {
                customer.AvatarImage = new UserAvatarImage(apiCustomer.AvatarImage.Identifier);
            }
            else
            {
                customer.AvatarImage = null;
            }
            // Companies is assigned only when the API list has entries. A null or empty list
            // leaves the property unassigned.
            if (apiCustomer.Companies != null && apiCustomer.Companies.Count > 0)
            {
                // Assigning through the setter first moves the Companies span out of Unloaded. The
                // getter calls in the loop therefore return this new collection rather than
                // triggering a fill.
                customer.Companies = new CompanyCollection();
                foreach (Api.Entities.Company c in apiCustomer.Companies)
                {
                    // Each API company goes through the explicit Company conversion.
                    customer.Companies.Add((Company)c);
                }
            }

            return customer;
        }
        #endregion

        /// <summary>
        /// Applies the base read-only step first, then marks each collection that already exists.
        /// Collections created later become read-only in their getters through IsReadOnly.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (groups != null)
            {
                groups.IsReadOnly = true;
            }
            if (otherCustomersToNotify != null)
            {
                otherCustomersToNotify.IsReadOnly = true;
            }
            if (otherRepsToNotify != null)
            {
                otherRepsToNotify.IsReadOnly = true;
            }
            if (assets != null)
            {
                assets.IsReadOnly = true;
            }
            if (serviceContracts != null)
            {
                serviceContracts.IsReadOnly = true;
            }
            if (companies != null)
            {
                companies.IsReadOnly = true;
            }
        }

        public override string ToString()
        {
            // New customers show "Unassigned" without reading any name.
            if (IsNew)
            {
                return "Unassigned";
            }
            else
            {
                // Both name parts are flagged in the load span before they are read.
                LoadSpan.FirstName.Load = true;
                LoadSpan.LastName.Load = true;
                // When FirstName is empty, only LastName is returned. Otherwise both are joined by
                // a space, so "Ann" and "Lee" give "Ann Lee", and "" and "Lee" give "Lee".
                if (FirstName != null && FirstName.Length == 0)
                {
                    return LastName;
                }
                return FirstName + " " + LastName;
            }
        }

        #region IApprover implementation
        /// <summary>
        /// The explicit IApprover members expose the customer's own load span, a fixed type label,
        /// and the customer's SetReadOnly.
        /// </summary>
        IApproverLoadSpan IApprover.LoadSpan { get { return LoadSpan; } }
        string IApprover.DisplayType { get { return "Customer"; } }

        void IApprover.SetReadOnly()
        {
            SetReadOnly();
        }
        #endregion
        #region ICorrespondenceContainer Members

        /// <summary>
        /// Customers carry no correspondence number, so this is always empty.
        /// </summary>
        string ICorrespondenceContainer.Number
        {
            get { return string.Empty; }
        }

        #endregion
        #region IVendor Members

        public string VendorInfo
        {
            get
            {
                // Format is "identifier:type". For example, identifier 42 gives "42:" followed by
                // the integer value of EntityTypes.Customer.
                return string.Format("{0}:{1}", Identifier, EntityTypes.Customer);
            }
        }

        /// <summary>
        /// Uses DisplayName, so a customer with both name parts empty gives " (Customer)".
        /// </summary>
        public string DisplayNameAndVendorType
        {
            get
            {
                return string.Format("{0} ({1})", DisplayName, "Customer");
            }
        }

        public string CompanyName
        {
            get
            {
                return this.Company.Name;
            }
        }

        /// <summary>
        /// Returns the customer entity type, the same value used in the type-and-identifier
        /// strings.
        /// </summary>
        public int TypeToNotify
        {
            get { return EntityTypes.Customer; }
        }

        public string OthersToNotifyTypeAndId
        {
            // Same "identifier:type" format as VendorInfo, using the EntityTypes value.
            get { return string.Format("{0}:{1}", Identifier, EntityTypes.Customer); }
        }

        #endregion
        #region IServiceContractContact Members

        public string ContactDisplayName
        {
            get { return DisplayName; }
        }

        public EntityTypes ContactEntityType
        {
            get { return EntityTypes.Customer; }
        }

        /// <summary>
        /// Same "identifier:type" format as VendorInfo and OthersToNotifyTypeAndId, so all three
        /// strings are equal for one customer.
        /// </summary>
        public string ContactInfo
        {
            get { return string.Format("{0}:{1}", Identifier, EntityTypes.Customer); }
        }

        #endregion
        #region IServiceContractContainer Members


        /// <summary>
        /// Reads through the Company property, like CompanyName.
        /// </summary>
        public int CompanyIdentifier
        {
            get { return Company.Identifier; }
        }

        #endregion
    }
}
