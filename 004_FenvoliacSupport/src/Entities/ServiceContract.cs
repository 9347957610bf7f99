/*
 * Extends the generated service contract base with related collections, derived count and label
 * values, and the work-item and container interfaces. Every relation property follows one
 * lazy-load protocol keyed on its own entry in the shared LoadSpan. A read on a saved contract
 * whose entry is still Unloaded calls ServiceContractService.Fill on the whole contract. A write
 * marks the entry Loaded while the contract is loading, or Dirty afterwards, and leaves the
 * collection and the contract holding one span object. Read-only state is pushed into each
 * collection by its getter and setter, and SetReadOnly covers those already created; stored minute
 * counts and HHMM-style integers are turned into hours and clock times for display.
 */
using System;
using System.Collections;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Holds both persisted contract data with lazily loaded relations and an IWorkItem view. Most
    /// IWorkItem members near the end return fixed values or newly built objects rather than data
    /// read from the contract.
    /// </summary>
    public class ServiceContract : ServiceContractBase, IBusinessHoursEntity, IAttachmentContainer, ICorrespondenceContainer, IWorkItem, IAssetContainer
    {

        /// <summary>
        /// Backing fields for the lazily loaded relations. A null field is replaced by an empty
        /// collection on the next read of its property, and once a collection is in place it shares
        /// its LoadSpan object with the matching entry of this.LoadSpan.
        /// </summary>
        protected CustomerCollection customerInternalContacts;
        protected CustomerCollection customerExternalContacts;
        protected CompanyCollection companyInternalContacts;
        protected CompanyCollection companyExternalContacts;
        protected SupportRepresentativeCollection supportRepresentativeInternalContacts;
        protected SupportRepresentativeCollection supportRepresentativeExternalContacts;
        protected CustomerCollection customers;
        protected CompanyCollection companies;
        protected AssetCollection assets;
        protected ServiceContractAttachmentCollection attachments;
        protected IncidentCollection incidents;
        protected ChangeCollection changes;
        /// <summary>
        /// A plain ArrayList with no LoadSpan or read-only flag of its own, so neither the getters
        /// nor SetReadOnly can lock it as they do the typed collections.
        /// </summary>
        private ArrayList blockedDates;

        [Auditable("Customer Internal Contacts", false, false, false, true, 14)]
        public CustomerCollection CustomerInternalContacts
        {
            // Fill runs only when the contract is not being loaded, is not new, and this entry is
            // still Unloaded. A Loaded or Dirty entry, or a new contract, goes straight to the
            // null check, so a new contract never reaches the service from here.
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.CustomerInternalContacts.State == LoadSpanState.Unloaded)
                {
                    // The lazy load is logged and the entry's Load flag raised only on the first
                    // such read. A later read that still finds the entry Unloaded calls Fill again
                    // without logging.
                    if (!this.LoadSpan.CustomerInternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.CustomerInternalContacts.Load = true;
                    }

                    // Fill receives the whole contract, not just this relation. Anything it
                    // assigns through a setter while IsLoading holds marks that entry Loaded
                    // rather than Dirty.
                    Services.ServiceContractService.Fill(this);
                }

                // The getter never returns null: if nothing was loaded, or the contract is new, an
                // empty collection is created and kept.
                if (this.customerInternalContacts == null)
                {
                    this.customerInternalContacts = new CustomerCollection();
                    // The new collection's own span is merged into the contract's entry first and
                    // then replaced by that entry, so from here on both objects track one shared
                    // state.
                    this.LoadSpan.CustomerInternalContacts.Merge(this.customerInternalContacts.LoadSpan);
                    this.customerInternalContacts.LoadSpan = this.LoadSpan.CustomerInternalContacts;
                    // Items are always marked read-only here, whatever the contract's state; only
                    // the list itself follows the contract's IsReadOnly.
                    this.customerInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customerInternalContacts.IsReadOnly = true;
                }
                return this.customerInternalContacts;
            }
            set
            {
                // Editability is checked before the field or its entry is touched, so whatever
                // VerifyIsEditable decides happens first.
                this.VerifyIsEditable();
                CustomerCollection collection = value;
                // Assignments made while IsLoading count as loaded data. Outside loading, the
                // entry turns Dirty when it was still Unloaded or the new reference differs.
                // Example: assigning the same Loaded collection back leaves the state alone, while
                // assigning null over a loaded list makes it Dirty, and the next read then skips
                // Fill and returns a new empty collection.
                if (IsLoading)
                    this.LoadSpan.CustomerInternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.CustomerInternalContacts.State == LoadSpanState.Unloaded || this.customerInternalContacts != collection)
                    this.LoadSpan.CustomerInternalContacts.SetState(LoadSpanState.Dirty);
                // Null is stored as given; the getter supplies an empty collection later.
                this.customerInternalContacts = collection;
                if (this.customerInternalContacts != null)
                {
                    // A collection built elsewhere arrives with its own span. It is merged in and
                    // then swapped for the contract's entry, so after any non-null assignment the
                    // two share one span object.
                    if (this.customerInternalContacts.LoadSpan != this.LoadSpan.CustomerInternalContacts)
                    {
                        this.LoadSpan.CustomerInternalContacts.Merge(this.customerInternalContacts.LoadSpan);
                        this.customerInternalContacts.LoadSpan = this.LoadSpan.CustomerInternalContacts;
                    }
                    this.customerInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customerInternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Same protocol as CustomerInternalContacts, kept in its own field with its own LoadSpan
        /// entry, so loading or dirtying one contact list does not change the other's state.
        /// </summary>
        [Auditable("Customer External Contacts", false, false, false, true, 15)]
        public CustomerCollection CustomerExternalContacts
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.CustomerExternalContacts.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.CustomerExternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.CustomerExternalContacts.Load = true;
                    }

                    // Every relation getter calls this same Fill on the whole contract. Only the
                    // entry being read is checked and flagged here.
                    Services.ServiceContractService.Fill(this);
                }

                if (this.customerExternalContacts == null)
                {
                    this.customerExternalContacts = new CustomerCollection();
                    this.LoadSpan.CustomerExternalContacts.Merge(this.customerExternalContacts.LoadSpan);
                    this.customerExternalContacts.LoadSpan = this.LoadSpan.CustomerExternalContacts;
                    this.customerExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customerExternalContacts.IsReadOnly = true;
                }
                return this.customerExternalContacts;
            }
            set
            {
                this.VerifyIsEditable();
                CustomerCollection collection = value;
                // A value assigned during loading is marked Loaded even when it differs from the
                // current field, so data set by a fill is not treated as a user change.
                if (IsLoading)
                    this.LoadSpan.CustomerExternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.CustomerExternalContacts.State == LoadSpanState.Unloaded || this.customerExternalContacts != collection)
                    this.LoadSpan.CustomerExternalContacts.SetState(LoadSpanState.Dirty);
                this.customerExternalContacts = collection;
                if (this.customerExternalContacts != null)
                {
                    if (this.customerExternalContacts.LoadSpan != this.LoadSpan.CustomerExternalContacts)
                    {
                        this.LoadSpan.CustomerExternalContacts.Merge(this.customerExternalContacts.LoadSpan);
                        this.customerExternalContacts.LoadSpan = this.LoadSpan.CustomerExternalContacts;
                    }
                    this.customerExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customerExternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// CompanyCollection counterpart of the customer contact lists, tracked through the
        /// CompanyInternalContacts entry of the span.
        /// </summary>
        [Auditable("Company Internal Contacts", false, false, false, true, 16)]
        public CompanyCollection CompanyInternalContacts
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.CompanyInternalContacts.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.CompanyInternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.CompanyInternalContacts.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.companyInternalContacts == null)
                {
                    // Empty placeholder used when nothing was loaded; because it takes over the
                    // contract's span entry, later additions to it are tracked like a loaded list.
                    this.companyInternalContacts = new CompanyCollection();
                    this.LoadSpan.CompanyInternalContacts.Merge(this.companyInternalContacts.LoadSpan);
                    this.companyInternalContacts.LoadSpan = this.LoadSpan.CompanyInternalContacts;
                    this.companyInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companyInternalContacts.IsReadOnly = true;
                }
                return this.companyInternalContacts;
            }
            set
            {
                this.VerifyIsEditable();
                CompanyCollection collection = value;
                // Same three-way choice as the other setters: Loaded while loading, Dirty on a
                // real change or a first assignment, otherwise unchanged.
                if (IsLoading)
                    this.LoadSpan.CompanyInternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.CompanyInternalContacts.State == LoadSpanState.Unloaded || this.companyInternalContacts != collection)
                    this.LoadSpan.CompanyInternalContacts.SetState(LoadSpanState.Dirty);
                this.companyInternalContacts = collection;
                if (this.companyInternalContacts != null)
                {
                    if (this.companyInternalContacts.LoadSpan != this.LoadSpan.CompanyInternalContacts)
                    {
                        this.LoadSpan.CompanyInternalContacts.Merge(this.companyInternalContacts.LoadSpan);
                        this.companyInternalContacts.LoadSpan = this.LoadSpan.CompanyInternalContacts;
                    }
                    this.companyInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companyInternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// External company contacts use their own entry, CompanyExternalContacts, which is
        /// independent of the internal list.
        /// </summary>
        [Auditable("Company External Contacts", false, false, false, true, 17)]
        public CompanyCollection CompanyExternalContacts
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.CompanyExternalContacts.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.CompanyExternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.CompanyExternalContacts.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.companyExternalContacts == null)
                {
                    // Created only when the field is still null after any Fill, so a collection
                    // Fill has already assigned is never replaced here.
                    this.companyExternalContacts = new CompanyCollection();
                    this.LoadSpan.CompanyExternalContacts.Merge(this.companyExternalContacts.LoadSpan);
                    this.companyExternalContacts.LoadSpan = this.LoadSpan.CompanyExternalContacts;
                    this.companyExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companyExternalContacts.IsReadOnly = true;
                }
                return this.companyExternalContacts;
            }
            set
            {
                this.VerifyIsEditable();
                CompanyCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.CompanyExternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.CompanyExternalContacts.State == LoadSpanState.Unloaded || this.companyExternalContacts != collection)
                    this.LoadSpan.CompanyExternalContacts.SetState(LoadSpanState.Dirty);
                this.companyExternalContacts = collection;
                if (this.companyExternalContacts != null)
                {
                    if (this.companyExternalContacts.LoadSpan != this.LoadSpan.CompanyExternalContacts)
                    {
                        this.LoadSpan.CompanyExternalContacts.Merge(this.companyExternalContacts.LoadSpan);
                        this.companyExternalContacts.LoadSpan = this.LoadSpan.CompanyExternalContacts;
                    }
                    this.companyExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companyExternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Support representative contacts follow the same protocol with a
        /// SupportRepresentativeCollection.
        /// </summary>
        [Auditable("Support Representative Internal Contacts", false, false, false, true, 18)]
        public SupportRepresentativeCollection SupportRepresentativeInternalContacts
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.SupportRepresentativeInternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.SupportRepresentativeInternalContacts.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.supportRepresentativeInternalContacts == null)
                {
                    // If the contract is already read-only when this empty list is made, the list
                    // is locked at once, matching what SetReadOnly does for lists that already
                    // exist.
                    this.supportRepresentativeInternalContacts = new SupportRepresentativeCollection();
                    this.LoadSpan.SupportRepresentativeInternalContacts.Merge(this.supportRepresentativeInternalContacts.LoadSpan);
                    this.supportRepresentativeInternalContacts.LoadSpan = this.LoadSpan.SupportRepresentativeInternalContacts;
                    this.supportRepresentativeInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.supportRepresentativeInternalContacts.IsReadOnly = true;
                }
                return this.supportRepresentativeInternalContacts;
            }
            set
            {
                this.VerifyIsEditable();
                SupportRepresentativeCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.SupportRepresentativeInternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Unloaded || this.supportRepresentativeInternalContacts != collection)
                    this.LoadSpan.SupportRepresentativeInternalContacts.SetState(LoadSpanState.Dirty);
                this.supportRepresentativeInternalContacts = collection;
                if (this.supportRepresentativeInternalContacts != null)
                {
                    if (this.supportRepresentativeInternalContacts.LoadSpan != this.LoadSpan.SupportRepresentativeInternalContacts)
                    {
                        this.LoadSpan.SupportRepresentativeInternalContacts.Merge(this.supportRepresentativeInternalContacts.LoadSpan);
                        this.supportRepresentativeInternalContacts.LoadSpan = this.LoadSpan.SupportRepresentativeInternalContacts;
                    }
                    this.supportRepresentativeInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.supportRepresentativeInternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// External representative contacts, tracked through the
        /// SupportRepresentativeExternalContacts entry.
        /// </summary>
        [Auditable("Support Representative External Contacts", false, false, false, true, 19)]
        public SupportRepresentativeCollection SupportRepresentativeExternalContacts
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.SupportRepresentativeExternalContacts.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.SupportRepresentativeExternalContacts.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.supportRepresentativeExternalContacts == null)
                {
                    this.supportRepresentativeExternalContacts = new SupportRepresentativeCollection();
                    this.LoadSpan.SupportRepresentativeExternalContacts.Merge(this.supportRepresentativeExternalContacts.LoadSpan);
                    this.supportRepresentativeExternalContacts.LoadSpan = this.LoadSpan.SupportRepresentativeExternalContacts;
                    this.supportRepresentativeExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.supportRepresentativeExternalContacts.IsReadOnly = true;
                }
                return this.supportRepresentativeExternalContacts;
            }
            // Assigning null is allowed. The entry becomes Dirty when the field held a list, and
            // the next read yields an empty collection instead of calling Fill.
            set
            {
                this.VerifyIsEditable();
                SupportRepresentativeCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.SupportRepresentativeExternalContacts.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Unloaded || this.supportRepresentativeExternalContacts != collection)
                    this.LoadSpan.SupportRepresentativeExternalContacts.SetState(LoadSpanState.Dirty);
                this.supportRepresentativeExternalContacts = collection;
                if (this.supportRepresentativeExternalContacts != null)
                {
                    if (this.supportRepresentativeExternalContacts.LoadSpan != this.LoadSpan.SupportRepresentativeExternalContacts)
                    {
                        this.LoadSpan.SupportRepresentativeExternalContacts.Merge(this.supportRepresentativeExternalContacts.LoadSpan);
                        this.supportRepresentativeExternalContacts.LoadSpan = this.LoadSpan.SupportRepresentativeExternalContacts;
                    }
                    this.supportRepresentativeExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.supportRepresentativeExternalContacts.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Customers covered by the contract, loaded and tracked through the Customers entry of the
        /// span.
        /// </summary>
        [Auditable("Customers", true, false, false, true, 20)]
        public CustomerCollection Customers
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Customers.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Customers.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Customers.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.customers == null)
                {
                    // A new empty collection shares the Customers span entry, so a new contract
                    // can collect customers before it has ever been filled.
                    this.customers = new CustomerCollection();
                    this.LoadSpan.Customers.Merge(this.customers.LoadSpan);
                    this.customers.LoadSpan = this.LoadSpan.Customers;
                    this.customers.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customers.IsReadOnly = true;
                }
                return this.customers;
            }
            set
            {
                this.VerifyIsEditable();
                CustomerCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Customers.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.Customers.State == LoadSpanState.Unloaded || this.customers != collection)
                    this.LoadSpan.Customers.SetState(LoadSpanState.Dirty);
                this.customers = collection;
                if (this.customers != null)
                {
                    if (this.customers.LoadSpan != this.LoadSpan.Customers)
                    {
                        this.LoadSpan.Customers.Merge(this.customers.LoadSpan);
                        this.customers.LoadSpan = this.LoadSpan.Customers;
                    }
                    this.customers.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.customers.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Companies covered by the contract, using the Companies entry.
        /// </summary>
        [Auditable("Companies", true, false, false, true, 21)]
        public CompanyCollection Companies
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Companies.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Companies.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Companies.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.companies == null)
                {
                    // Same fallback as the other relations: an empty, span-sharing collection
                    // whose items are read-only.
                    this.companies = new CompanyCollection();
                    this.LoadSpan.Companies.Merge(this.companies.LoadSpan);
                    this.companies.LoadSpan = this.LoadSpan.Companies;
                    this.companies.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companies.IsReadOnly = true;
                }
                return this.companies;
            }
            set
            {
                this.VerifyIsEditable();
                CompanyCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Companies.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.Companies.State == LoadSpanState.Unloaded || this.companies != collection)
                    this.LoadSpan.Companies.SetState(LoadSpanState.Dirty);
                this.companies = collection;
                if (this.companies != null)
                {
                    if (this.companies.LoadSpan != this.LoadSpan.Companies)
                    {
                        this.LoadSpan.Companies.Merge(this.companies.LoadSpan);
                        this.companies.LoadSpan = this.LoadSpan.Companies;
                    }
                    this.companies.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.companies.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Assets attached to the contract, using the Assets entry of the span.
        /// </summary>
        [Auditable("Assets", true, false, false, true, 22)]
        public AssetCollection Assets
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Assets.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Assets.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Assets.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.assets == null)
                {
                    this.assets = new AssetCollection();
                    this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
                    this.assets.LoadSpan = this.LoadSpan.Assets;
                    this.assets.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.assets.IsReadOnly = true;
                }
                return this.assets;
            }
            set
            {
                // Editability is checked before the Assets field or its span entry changes.
                this.VerifyIsEditable();
                AssetCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Assets.SetState(LoadSpanState.Loaded);
                else
                    this.LoadSpan.Assets.SetState(LoadSpanState.Dirty);
                this.assets = collection;
                if (this.assets != null)
                {
                    if (this.assets.LoadSpan != this.LoadSpan.Assets)
                    {
                        this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
                        this.assets.LoadSpan = this.LoadSpan.Assets;
                    }
                    this.assets.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.assets.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Attachments use the same lazy-load and span-sharing protocol through the Attachments
        /// entry.
        /// </summary>
        public ServiceContractAttachmentCollection Attachments
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Attachments.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Attachments.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Attachments.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.attachments == null)
                {
                    this.attachments = new ServiceContractAttachmentCollection();
                    this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
                    this.attachments.LoadSpan = this.LoadSpan.Attachments;
                    this.attachments.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.attachments.IsReadOnly = true;
                }
                return this.attachments;
            }
            set
            {
                this.VerifyIsEditable();
                ServiceContractAttachmentCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.Attachments.State == LoadSpanState.Unloaded || this.attachments != collection)
                    this.LoadSpan.Attachments.SetState(LoadSpanState.Dirty);
                // After this line, the getter returns the assigned collection until another
                // assignment or a fill replaces it.
                this.attachments = collection;
                if (this.attachments != null)
                {
                    if (this.attachments.LoadSpan != this.LoadSpan.Attachments)
                    {
                        this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
                        this.attachments.LoadSpan = this.LoadSpan.Attachments;
                    }
                    this.attachments.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.attachments.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Incidents linked to the contract, loaded through the Incidents entry. This is separate
        /// from AssociatedIncidents further down, which is always a new empty list.
        /// </summary>
        public IncidentCollection Incidents
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Incidents.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Incidents.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Incidents.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.incidents == null)
                {
                    this.incidents = new IncidentCollection();
                    this.LoadSpan.Incidents.Merge(this.incidents.LoadSpan);
                    this.incidents.LoadSpan = this.LoadSpan.Incidents;
                    this.incidents.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.incidents.IsReadOnly = true;
                }
                return this.incidents;
            }
            set
            {
                this.VerifyIsEditable();
                IncidentCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Incidents.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.Incidents.State == LoadSpanState.Unloaded || this.incidents != collection)
                    this.LoadSpan.Incidents.SetState(LoadSpanState.Dirty);
                this.incidents = collection;
                if (this.incidents != null)
                {
                    if (this.incidents.LoadSpan != this.LoadSpan.Incidents)
                    {
                        this.LoadSpan.Incidents.Merge(this.incidents.LoadSpan);
                        this.incidents.LoadSpan = this.LoadSpan.Incidents;
                    }
                    this.incidents.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.incidents.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Changes linked to the contract, loaded through the Changes entry.
        /// </summary>
        public ChangeCollection Changes
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.Changes.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Changes.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Changes.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                if (this.changes == null)
                {
                    this.changes = new ChangeCollection();
                    this.LoadSpan.Changes.Merge(this.changes.LoadSpan);
                    this.changes.LoadSpan = this.LoadSpan.Changes;
                    this.changes.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.changes.IsReadOnly = true;
                }
                return this.changes;
            }
            set
            {
                this.VerifyIsEditable();
                ChangeCollection collection = value;
                if (IsLoading)
                    this.LoadSpan.Changes.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.Changes.State == LoadSpanState.Unloaded || this.changes != collection)
                    this.LoadSpan.Changes.SetState(LoadSpanState.Dirty);
                this.changes = collection;
                if (this.changes != null)
                {
                    if (this.changes.LoadSpan != this.LoadSpan.Changes)
                    {
                        this.LoadSpan.Changes.Merge(this.changes.LoadSpan);
                        this.changes.LoadSpan = this.LoadSpan.Changes;
                    }
                    this.changes.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                        this.changes.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load condition as the typed relations, but the list has no span to
        /// share and no read-only flags to set.
        /// </summary>
        public ArrayList BlockedDates
        {
            get
            {
                /// lazy load.
                if (!this.IsLoading && !IsNew && this.LoadSpan.BlockedDates.State == LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.BlockedDates.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.BlockedDates.Load = true;
                    }

                    Services.ServiceContractService.Fill(this);
                }

                // Only a null check remains, so a new contract or one with nothing loaded gets an
                // empty ArrayList that it keeps.
                if (this.blockedDates == null)
                    this.blockedDates = new ArrayList();
                return this.blockedDates;
            }
            // Marks the BlockedDates entry Loaded or Dirty by the same rule as the other setters,
            // then stores the list without further wiring.
            set
            {
                this.VerifyIsEditable();
                ArrayList collection = value;
                if (IsLoading)
                    this.LoadSpan.BlockedDates.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.BlockedDates.State == LoadSpanState.Unloaded || this.blockedDates != collection)
                    this.LoadSpan.BlockedDates.SetState(LoadSpanState.Dirty);
                this.blockedDates = collection;
            }
        }

        /// <summary>
        /// The difference is taken after both counts are rounded. Example: an Hours contract with
        /// DurationCount 600 and UsedCount 135 gives 10 minus 2.25, which is 7.75 hours.
        /// </summary>
        public double RemainingCount
        {
            get
            {
                return AdjustedDurationCount - AdjustedUsedCount;
            }
        }

        /// <summary>
        /// For Hours contracts the stored count is divided by 60 and rounded to two places; any
        /// other count type is divided by 1. Example: 100 becomes 1.67 and 90 becomes 1.5.
        /// </summary>
        [Auditable("Duration Count", false, false, false, false, 2)]
        public double AdjustedDurationCount
        {
            get
            {
                return Math.Round(Convert.ToDouble(DurationCount) / Convert.ToDouble((DurationCountType == Entities.DurationCountType.Hours) ? 60 : 1), 2);
            }
        }

        /// <summary>
        /// Uses the same conversion as AdjustedDurationCount, so the two stay in the same unit for
        /// RemainingCount and DurationLabel.
        /// </summary>
        [Auditable("Used Count", false, false, false, false, 24)]
        public double AdjustedUsedCount
        {
            get
            {
                return Math.Round(Convert.ToDouble(UsedCount) / Convert.ToDouble((DurationCountType == Entities.DurationCountType.Hours) ? 60 : 1), 2);
            }
        }

        public double AdjustedRemainderValueOne
        {
            get
            {
                // This is converted to hours only for minute counts on a contract that is not
                // date-only. With Hours (counted in minutes), 120 becomes 2 on a Count or Both contract but stays 120
                // on a Duration (calendar) contract.
                return Math.Round(Convert.ToDouble(ReminderValueOne) / Convert.ToDouble(((DurationCountType == Entities.DurationCountType.Hours) && (ContractType != Entities.ServiceContractType.Duration)) ? 60 : 1), 2);
            }
        }

        /// <summary>
        /// A plain string, empty by default, that is stored and returned as given; it has no
        /// LoadSpan entry, so setting it marks nothing Dirty.
        /// </summary>
        private string displayForEntity = string.Empty;
        public string DisplayForEntity
        {
            get
            {
                return displayForEntity;
            }
            set
            {
                displayForEntity = value;
            }
        }

        /// <summary>
        /// The text depends on ContractType. Duration shows the start and end, Count shows used
        /// over total with the count type, and Both shows all of these. Any other value leaves the
        /// label empty.
        /// </summary>
        public string DurationLabel
        {
            get
            {
                string label = string.Empty;
                switch ((int)this.ContractType)
                {
                    case ServiceContractType.Duration:
                        label = string.Format("Start: {0}, End: {1}", this.DurationStart, this.DurationEnd);
                        break;
                    case ServiceContractType.Count:
                        // Example: an Hours contract with UsedCount 90 and DurationCount 600 reads
                        // "1.5 / 10 Hours", with the numbers in hours rather than the stored
                        // minutes.
                        label = string.Format("{0} / {1} {2}", AdjustedUsedCount, AdjustedDurationCount, this.DurationCountType);
                        break;
                    case ServiceContractType.Both:
                        // Combines the Count and Duration formats in one string, using the same
                        // adjusted counts.
                        label = string.Format("Count: {0} / {1} {2}, Start: {3}, End: {4}", AdjustedUsedCount, AdjustedDurationCount, this.DurationCountType, this.DurationStart, this.DurationEnd);
                        break;
                }
                return label;
            }
        }

        /// <summary>
        /// Returns HTML rather than plain text: non-breaking spaces indent each line, and the
        /// result is wrapped in an inline div that starts with a line break.
        /// </summary>
        [Auditable("Hours of Operation", 26)]
        public string HoursOfOperation
        {
            get
            {
                // DaysOpen is a bit set of days. Only an exact match with WeekDays.EveryDay gives 24/7,
                // and then no per-day times are shown. Any other mix lists each open day from
                // Sunday to Saturday with its start and end time.
                string label = string.Empty;
                /* 24 / 7 */
                if (DaysOpen == WeekDays.EveryDay)
                {
                    // The 24/7 case shows no times, even if per-day start and end values are
                    // stored.
                    label = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;24/7";
                }
                else
                {
                    // Each day bit is tested on its own. Sunday assigns the label and the later
                    // days append to it, each ending with a break. Example: Monday 900 to 1730
                    // shows as Monday 9:00 AM - 5:30 PM in an en-US culture.
                    if ((DaysOpen & WeekDays.Sunday) > 0)
                        label = string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Sunday {0} - {1}<br />", GetTimeDisplay(SundayStartTime), GetTimeDisplay(SundayEndTime));
                    if ((DaysOpen & WeekDays.Monday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Monday  {0} - {1}<br />", GetTimeDisplay(MondayStartTime), GetTimeDisplay(MondayEndTime));
                    if ((DaysOpen & WeekDays.Tuesday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Tuesday {0} - {1}<br />", GetTimeDisplay(TuesdayStartTime), GetTimeDisplay(TuesdayEndTime));
                    if ((DaysOpen & WeekDays.Wednesday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Wednesday {0} - {1}<br />", GetTimeDisplay(WednesdayStartTime), GetTimeDisplay(WednesdayEndTime));
                    if ((DaysOpen & WeekDays.Thursday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Thursday {0} - {1}<br />", GetTimeDisplay(ThursdayStartTime), GetTimeDisplay(ThursdayEndTime));
                    if ((DaysOpen & WeekDays.Friday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Friday {0} - {1}<br />", GetTimeDisplay(FridayStartTime), GetTimeDisplay(FridayEndTime));
                    if ((DaysOpen & WeekDays.Saturday) > 0)
                        label += string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Saturday {0} - {1}<br />", GetTimeDisplay(SaturdayStartTime), GetTimeDisplay(SaturdayEndTime));
                }

                // setting default
                if (label == string.Empty)
                    label = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Unspecified";

                // A DaysOpen with no day bits set leaves the label empty, so it falls back to
                // Unspecified before the wrapping.
                return string.Format("<div style=\"display:inline;\"><br />{0}</div>", label);
            }
        }

        /// <summary>
        /// The check uses the current time converted into the current representative's time zone,
        /// not the server's local zone, so two representatives may get different answers at the
        /// same moment.
        /// </summary>
        public bool WithinHoursOfOperation
        {
            get
            {
                // ServiceLevelAgreementService receives the whole contract, so the business-hours
                // rules come from this contract's settings.
                return ServiceLevelAgreementService.IsDateInsideBusinessHours(
                    SchedulingService.ConvertDateToRepTimeZone(DateTime.Now, Data.Proxy.CurrentRepProxyService.SupportRepresentative)
                    , this);
            }
        }

        /// <summary>
        /// A plain string, empty by default, stored and returned as given without any load or dirty
        /// tracking.
        /// </summary>
        string _assetsToReverse = string.Empty;
        public string AssetsToReverse
        {
            get
            {
                return this._assetsToReverse;
            }
            set
            {
                this._assetsToReverse = value;
            }
        }

        #region custom business methods

        /* constructors */
        public ServiceContract()
            : base(default(int))
        {
        }

        /// <summary>
        /// Delegates with a ServiceContractLoadSpan(false) created here, so each contract built
        /// from an identifier alone gets its own span object.
        /// </summary>
        public ServiceContract(int identifier)
            : this(identifier, new ServiceContractLoadSpan(false))
        {
        }

        /// <summary>
        /// A caller-supplied span lets code choose which relations are flagged before the first
        /// read; the base class keeps it as this.LoadSpan.
        /// </summary>
        public ServiceContract(int identifier, ServiceContractLoadSpan serviceContractLoadSpan)
            : base(identifier, serviceContractLoadSpan)
        {
        }

        /// <summary>
        /// Explicitly converts from WebService ServiceContract object to a Entity ServiceContract object.
        /// </summary>
        /// <param name="webServiceServiceContract"></param>
        /// <returns></returns>
        public static explicit operator ServiceContract(WebServices.Entities.ServiceContract webServiceServiceContract)
        {
            // map the webservice serviceContract to a new client side serviceContract
            ServiceContract serviceContract = new ServiceContract(webServiceServiceContract.Identifier);
            // Only scalar fields, the two enums and a status reference are copied. The relations
            // are not, so later reads follow the lazy-load rules above.
            serviceContract.Number = webServiceServiceContract.Number;
            serviceContract.Comments = webServiceServiceContract.Comments;
            serviceContract.UsedCount = webServiceServiceContract.UsedCount;
            serviceContract.DurationCount = webServiceServiceContract.DurationCount;
            serviceContract.DurationStart = webServiceServiceContract.DurationStart;
            serviceContract.DurationEnd = webServiceServiceContract.DurationEnd;
            serviceContract.Name = webServiceServiceContract.Name;
            serviceContract.CreatedDate = webServiceServiceContract.CreatedDate;
            // Enums are converted through int, so values match by number, not by name; both enum
            // types must keep the same numbering.
            serviceContract.ContractType = (Entities.ServiceContractType)(int)webServiceServiceContract.ContractType;
            serviceContract.DurationCountType = (Entities.DurationCountType)(int)webServiceServiceContract.DurationCountType;
            // Status is set only for a non-null status with an identifier above zero; otherwise
            // the contract's Status is not assigned here.
            if (webServiceServiceContract.Status != null && webServiceServiceContract.Status.Identifier > 0)
            {
                // The new status is built by identifier with a span flagging Label, Position and
                // EudLabel for loading. Only the identifier is taken from the web-service status.
                ServiceContractStatusLoadSpan loadSpan = new ServiceContractStatusLoadSpan(false);
                loadSpan.Label.Load = true;
                loadSpan.Position.Load = true;
                loadSpan.EudLabel.Load = true;

                serviceContract.Status = new ServiceContractStatus(webServiceServiceContract.Status.Identifier, loadSpan);
            }

            // The returned contract has been filled through its setters, so scalar changes made
            // here follow whatever tracking those base setters apply.
            return serviceContract;
        }

        /// <summary>
        /// Extends the base read-only switch to the typed collections. The base runs first, then
        /// each relation already created is locked. Relations created later pick up IsReadOnly in
        /// their getter or setter instead.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (customerInternalContacts != null)
                customerInternalContacts.IsReadOnly = true;
            if (customerExternalContacts != null)
                customerExternalContacts.IsReadOnly = true;
            if (companyInternalContacts != null)
                companyInternalContacts.IsReadOnly = true;
            if (companyExternalContacts != null)
                companyExternalContacts.IsReadOnly = true;
            if (supportRepresentativeInternalContacts != null)
                supportRepresentativeInternalContacts.IsReadOnly = true;
            if (supportRepresentativeExternalContacts != null)
                supportRepresentativeExternalContacts.IsReadOnly = true;
            if (customers != null)
                customers.IsReadOnly = true;
            if (companies != null)
                companies.IsReadOnly = true;
            if (assets != null)
                assets.IsReadOnly = true;
            if (attachments != null)
                attachments.IsReadOnly = true;
            if (incidents != null)
                incidents.IsReadOnly = true;
            if (changes != null)
                changes.IsReadOnly = true;
        }

        /// <summary>
        /// Returns Name as it stands, so a contract with no name set gives whatever Name holds.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Turns a stored HHMM-style integer into a short time string for today. Example: 930 gives
        /// 9 hours and 30 minutes, shown as 9:30 AM in an en-US culture; 5 gives 0 hours and 5
        /// minutes, shown as 12:05 AM.
        /// </summary>
        private string GetTimeDisplay(int time)
        {
            // Starting from DateTime.Today keeps the date at midnight, so only the added hours and
            // minutes decide the shown time.
            DateTime d = DateTime.Today;

            double hours = GetHours(time);
            // Zero parts are skipped; 0 therefore shows as midnight.
            if (hours != 0)
                d = d.AddHours(hours);
            double minutes = GetMinutes(time);
            if (minutes != 0)
                d = d.AddMinutes(minutes);

            return d.ToShortTimeString();
        }

        /// <summary>
        /// Reads the hour from the decimal digits. With one or two digits the hour is 0, with three
        /// the first digit, with four the first two. Example: 1730 gives 17 and 930 gives 9.
        /// </summary>
        private double GetHours(int timeStored)
        {
            // Zero is returned at once, before any digit handling.
            if (timeStored == 0) return 0;

            string timeToDisplay = timeStored.ToString();
            // hour is 0
            if (timeToDisplay.Length == 1 || timeToDisplay.Length == 2)
                timeToDisplay = "0";
            else if (timeToDisplay.Length == 3)
                timeToDisplay = timeToDisplay.Substring(0, 1);
            else
                timeToDisplay = timeToDisplay.Substring(0, 2);

            return Convert.ToDouble(timeToDisplay);
        }

        /// <summary>
        /// Reads the minutes from the decimal digits. With one or two digits the whole value counts
        /// as minutes, with three or four the last two digits. Example: 45 gives 45, 930 gives 30
        /// and 1200 gives 0.
        /// </summary>
        private double GetMinutes(int timeStored)
        {
            if (timeStored == 0) return 0;

            string timeToDisplay = timeStored.ToString();
            //0
            if (timeToDisplay.Length == 1 || timeToDisplay.Length == 2)
                timeToDisplay = timeToDisplay.Substring(0);
            //1
            else if (timeToDisplay.Length == 3)
                timeToDisplay = timeToDisplay.Substring(1);
            //30
            else if (timeToDisplay.Length == 4)
                timeToDisplay = timeToDisplay.Substring(2);

            // The kept digits are parsed as a number, so a two-digit remainder of 00 becomes 0.
            return Convert.ToDouble(timeToDisplay);
        }

        #region IHolder and IWorkItem
        /// <summary>
        /// Through IWorkItem a contract reports no associated incidents. Each read returns a new
        /// empty collection, unrelated to the Incidents relation above.
        /// </summary>
        public IncidentCollection AssociatedIncidents
        {
            get
            {
                return new Entities.Collections.IncidentCollection();
            }
        }

        /// <summary>
        /// Customer, Company and Assignee each return a newly constructed object on every read.
        /// None is taken from the contact or customer relations.
        /// </summary>
        public Customer Customer
        {
            get
            {
                return new Customer();
            }
        }

        public Company Company
        {
            get
            {
                return new Company();
            }
        }

        public SupportRepresentative Assignee
        {
            get
            {
                return new SupportRepresentative();
            }
        }

        /// <summary>
        /// Fixed values: Priority is always Low and PriorityInt always 0, whatever the contract
        /// holds.
        /// </summary>
        public IncidentPriority Priority
        {
            get
            {
                return IncidentPriority.Low;
            }
        }

        /// <summary>
        /// Reaches through Status to its Label, whereas IStatus below hands back the Status object
        /// itself.
        /// </summary>
        public string StatusLabel
        {
            get
            {
                return this.Status.Label;
            }
        }

        /// <summary>
        /// EntityName, DataKey, Info, Description and DescriptionSortExpression all return an empty
        /// string for a contract.
        /// </summary>
        public string EntityName
        {
            get
            {
                return string.Empty;
            }
        }

        public string DataKey
        {
            get
            {
                return string.Empty;
            }
        }

        public int PriorityInt
        {
            get
            {
                return 0;
            }
        }

        public EntityTypes EntityType
        {
            get
            {
                // The entity type alone, as every other entity gives it; callers compare it with
                // EntityTypes.ServiceContract.
                return Entities.EntityTypes.ServiceContract;
            }
        }

        /// <summary>
        /// A new Guid is generated on every read, so two reads never compare equal and the value
        /// cannot match a contract across calls.
        /// </summary>
        public Guid CurrentWorkflowGroup
        {
            get
            {
                return Guid.NewGuid();
            }
        }

        /// <summary>
        /// Returns a new ApprovalCycle each time, with nothing taken from the contract.
        /// </summary>
        public ApprovalCycle CurrentApprovalCycle
        {
            get
            {
                return new ApprovalCycle();
            }
        }

        /// <summary>
        /// Explicit interface implementation: through IWorkItem the contract reports a new empty
        /// ServiceContract rather than itself. Code using the concrete type does not see this
        /// member.
        /// </summary>
        ServiceContract IWorkItem.ServiceContract
        {
            get
            {
                return new ServiceContract();
            }
        }

        /// <summary>
        /// A contract is never treated as a courtesy ticket.
        /// </summary>
        public bool IsCourtesyTicket
        {
            get
            {
                return false;
            }
        }

        public string Info
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Category and the four timeline collections below are built fresh and empty on each read.
        /// </summary>
        public Category Category
        {
            get
            {
                return new Category();
            }
        }

        public PriorityTimelineEventCollection PriorityTimelineEvents
        {
            get
            {
                return new PriorityTimelineEventCollection();
            }
        }

        public AssigneeTimelineEventCollection AssigneeTimelineEvents
        {
            get
            {
                return new AssigneeTimelineEventCollection();
            }
        }

        public CategoryTimelineEventCollection CategoryTimelineEvents
        {
            get
            {
                return new CategoryTimelineEventCollection();
            }
        }

        public StatusTimelineEventCollection StatusTimelineEvents
        {
            get
            {
                return new StatusTimelineEventCollection();
            }
        }

        /// <summary>
        /// Exposes the same Status instance the contract holds, typed as IStatus.
        /// </summary>
        public IStatus IStatus
        {
            get
            {
                return this.Status;
            }
        }

        /// <summary>
        /// The link markup comes from ServiceContractService.GetServiceContractLink, which receives
        /// the whole contract.
        /// </summary>
        public string HtmlLink
        {
            get
            {
                return Services.ServiceContractService.GetServiceContractLink(this);
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string DescriptionSortExpression
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #endregion
    }
}
