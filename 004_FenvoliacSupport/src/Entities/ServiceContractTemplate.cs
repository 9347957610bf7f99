/*
 * Service contract template entity that adds six contact collections and a list of blocked dates
 * to its generated base, each loaded on first read and tracked by its own part of the load span. A
 * getter on a saved template that is not loading and whose part is still unloaded marks that part
 * for loading, logs a lazy load if the part was not already requested, and calls
 * ServiceContractTemplateService.Fill. A setter marks the part as loaded while the template is
 * loading and as dirty after a real change, then binds the collection to the template's load span.
 * SetReadOnly pushes read-only down to whichever collections already exist.
 */
using System;
using System.Collections;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The ServiceContractTemplate class represents a single service contract template,
	/// holding its internal and external contacts and its blocked dates.
	/// </summary>
	public class ServiceContractTemplate : Fenvolia.cSupport.Entities.Generated.ServiceContractTemplateBase
	{
		#region Class Members

        /// <summary>
        /// Backing field for CustomerInternalContacts. It stays null until the getter builds a
        /// collection or the setter assigns one.
        /// </summary>
        protected CustomerCollection customerInternalContacts;
        /// <summary>
        /// Backing field for the external customer contacts. Once built, its LoadSpan is the very
        /// object held in the template's LoadSpan.CustomerExternalContacts.
        /// </summary>
        protected CustomerCollection customerExternalContacts;
        /// <summary>
        /// Protected, so a derived type that writes this field directly bypasses the setter's load
        /// span tracking and binding.
        /// </summary>
        protected CompanyCollection companyInternalContacts;
        /// <summary>
        /// Backing field for CompanyExternalContacts, tracked by LoadSpan.CompanyExternalContacts.
        /// </summary>
        protected CompanyCollection companyExternalContacts;
        /// <summary>
        /// Backing field for the internal support representative contacts, bound to
        /// LoadSpan.SupportRepresentativeInternalContacts once set or built.
        /// </summary>
        protected SupportRepresentativeCollection supportRepresentativeInternalContacts;
        /// <summary>
        /// Backing field for the external support representative contacts, bound to
        /// LoadSpan.SupportRepresentativeExternalContacts once set or built.
        /// </summary>
        protected SupportRepresentativeCollection supportRepresentativeExternalContacts;
        /// <summary>
        /// An untyped ArrayList which, unlike the contact fields, is never bound to a load span
        /// object or made read-only.
        /// </summary>
        private ArrayList blockedDates;
        #endregion

        #region Properties
        /// <summary>
        /// Internal Customer Contacts
        /// </summary>
        public CustomerCollection CustomerInternalContacts
        {
            // Loads the collection if needed and never returns null: a null field is replaced by
            // an empty collection bound to the template's load span.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.CustomerInternalContacts.State == LoadSpanState.Unloaded))
                {
                    // If this part was already requested, nothing is logged; only a read the load
                    // span did not ask for is treated as a lazy load.
                    if (!LoadSpan.CustomerInternalContacts.Load)
                    {
                        LogLazyLoad();
                        // Set before Fill runs, so the flag is in place when Fill is handed this
                        // entity.
                        LoadSpan.CustomerInternalContacts.Load = true;
                    }
                    // Called whenever the part is still unloaded, whether or not the flag was
                    // already set.
                    ServiceContractTemplateService.Fill(this);
                }

                // Also reached after Fill. A field still null at this point, or on a new template,
                // gets an empty collection instead of null.
                if (customerInternalContacts == null)
                {
                    customerInternalContacts = new CustomerCollection();
                    // Merge runs before the collection's span is replaced, so whatever the new
                    // collection's own span holds is folded into the template's span rather than
                    // lost.
                    LoadSpan.CustomerInternalContacts.Merge(customerInternalContacts.LoadSpan); ;
                    // From here the collection and the template share one span object, so state
                    // recorded through either shows in both.
                    customerInternalContacts.LoadSpan = LoadSpan.CustomerInternalContacts;
                    // Items in the list are marked read-only even when the template itself is
                    // editable.
                    customerInternalContacts.IsListItemsReadOnly = true;
                    // Read-only follows the template at creation time; SetReadOnly covers
                    // collections that already exist when the template becomes read-only.
                    if (IsReadOnly)
                    {
                        customerInternalContacts.IsReadOnly = true;
                    }
                }
                return customerInternalContacts;
            }
            // Accepts null; the next read then builds an empty collection in its place.
            set
            {
                // Runs first, before the span state or the field is touched.
                VerifyIsEditable();

                CustomerCollection newCustomerInternalContacts = value;

                // While the template is loading, an assignment is data arriving, so the part
                // becomes Loaded rather than Dirty.
                if (IsLoading)
                {
                    LoadSpan.CustomerInternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.CustomerInternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(customerInternalContacts, newCustomerInternalContacts))
                {
                    // Reassigning the same instance to a loaded part leaves its state alone; a
                    // different instance, or any assignment while the part is still unloaded,
                    // makes it Dirty.
                    LoadSpan.CustomerInternalContacts.SetState(LoadSpanState.Dirty);
                }

                customerInternalContacts = newCustomerInternalContacts;

                // A null value skips the binding and leaves the span state set above.
                if (customerInternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(customerInternalContacts.LoadSpan, LoadSpan.CustomerInternalContacts))
                    {
                        // Done only when the spans differ, so assigning back the collection the
                        // getter returned does not merge the span into itself.
                        LoadSpan.CustomerInternalContacts.Merge(customerInternalContacts.LoadSpan);

                        customerInternalContacts.LoadSpan = LoadSpan.CustomerInternalContacts;
                    }

                    // Set on every assignment, so a collection passed in with editable items has
                    // them locked once it belongs to the template.
                    customerInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        customerInternalContacts.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// External Customer Contacts
        /// </summary>
        public CustomerCollection CustomerExternalContacts
        {
            // Same load-then-create steps as CustomerInternalContacts, checked against
            // LoadSpan.CustomerExternalContacts.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.CustomerExternalContacts.State == LoadSpanState.Unloaded))
                {
                    if (!LoadSpan.CustomerExternalContacts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.CustomerExternalContacts.Load = true;
                    }
                    // Fill receives the whole template, not just this part.
                    ServiceContractTemplateService.Fill(this);
                }

                if (customerExternalContacts == null)
                {
                    customerExternalContacts = new CustomerCollection();
                    // The empty collection's span is merged before being replaced, keeping the
                    // template's span as the single shared instance.
                    LoadSpan.CustomerExternalContacts.Merge(customerExternalContacts.LoadSpan); ;
                    customerExternalContacts.LoadSpan = LoadSpan.CustomerExternalContacts;
                    customerExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        customerExternalContacts.IsReadOnly = true;
                    }
                }
                return customerExternalContacts;
            }
            // Follows the same state rules as the internal customer setter, applied to
            // LoadSpan.CustomerExternalContacts.
            set
            {
                VerifyIsEditable();

                CustomerCollection newCustomerExternalContacts = value;

                if (IsLoading)
                {
                    LoadSpan.CustomerExternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.CustomerExternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(customerExternalContacts, newCustomerExternalContacts))
                {
                    // For example, after a load, setting a new CustomerCollection marks this part
                    // Dirty, while setting the one already held does not.
                    LoadSpan.CustomerExternalContacts.SetState(LoadSpanState.Dirty);
                }

                customerExternalContacts = newCustomerExternalContacts;

                if (customerExternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(customerExternalContacts.LoadSpan, LoadSpan.CustomerExternalContacts))
                    {
                        // Folds the incoming collection's span state into the template's span
                        // before the collection is pointed at it.
                        LoadSpan.CustomerExternalContacts.Merge(customerExternalContacts.LoadSpan);

                        customerExternalContacts.LoadSpan = LoadSpan.CustomerExternalContacts;
                    }

                    // Applied whether the collection was built by the getter or passed in.
                    customerExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        customerExternalContacts.IsReadOnly = true;
                    }
                }
            }
        }
        /// <summary>
        /// Internal Company Contacts
        /// </summary>
        public CompanyCollection CompanyInternalContacts
        {
            // Same lazy-load and create steps, checked against LoadSpan.CompanyInternalContacts.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.CompanyInternalContacts.State == LoadSpanState.Unloaded))
                {
                    if (!LoadSpan.CompanyInternalContacts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.CompanyInternalContacts.Load = true;
                    }
                    // Runs only while this part is Unloaded, the template is not new and it is not
                    // already loading.
                    ServiceContractTemplateService.Fill(this);
                }

                if (companyInternalContacts == null)
                {
                    // Built only when no collection exists yet, including on a new template where
                    // Fill is never called.
                    companyInternalContacts = new CompanyCollection();
                    LoadSpan.CompanyInternalContacts.Merge(companyInternalContacts.LoadSpan); ;
                    companyInternalContacts.LoadSpan = LoadSpan.CompanyInternalContacts;
                    // Items are locked regardless of the template's own read-only state.
                    companyInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companyInternalContacts.IsReadOnly = true;
                    }
                }
                return companyInternalContacts;
            }
            set
            {
                // Same state rules as the customer setters, applied to
                // LoadSpan.CompanyInternalContacts.
                VerifyIsEditable();

                CompanyCollection newCompanyInternalContacts = value;

                if (IsLoading)
                {
                    // The state becomes Loaded even if the value is null.
                    LoadSpan.CompanyInternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.CompanyInternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(companyInternalContacts, newCompanyInternalContacts))
                {
                    // A change outside loading is recorded as Dirty on this part alone; the other
                    // parts keep their state.
                    LoadSpan.CompanyInternalContacts.SetState(LoadSpanState.Dirty);
                }

                companyInternalContacts = newCompanyInternalContacts;

                if (companyInternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(companyInternalContacts.LoadSpan, LoadSpan.CompanyInternalContacts))
                    {
                        // Merge before the span swap, so state held on the incoming collection's
                        // own span is kept.
                        LoadSpan.CompanyInternalContacts.Merge(companyInternalContacts.LoadSpan);

                        companyInternalContacts.LoadSpan = LoadSpan.CompanyInternalContacts;
                    }

                    companyInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companyInternalContacts.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// External Company Contacts
        /// </summary>
        public CompanyCollection CompanyExternalContacts
        {
            // Same lazy-load and create steps, checked against LoadSpan.CompanyExternalContacts.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.CompanyExternalContacts.State == LoadSpanState.Unloaded))
                {
                    if (!LoadSpan.CompanyExternalContacts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.CompanyExternalContacts.Load = true;
                    }
                    // Called after the Load flag is set, with the whole template as argument.
                    ServiceContractTemplateService.Fill(this);
                }

                if (companyExternalContacts == null)
                {
                    companyExternalContacts = new CompanyCollection();
                    // The merge then swap makes the template's span the one both sides use.
                    LoadSpan.CompanyExternalContacts.Merge(companyExternalContacts.LoadSpan); ;
                    companyExternalContacts.LoadSpan = LoadSpan.CompanyExternalContacts;
                    companyExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companyExternalContacts.IsReadOnly = true;
                    }
                }
                return companyExternalContacts;
            }
            // Same state rules, applied to LoadSpan.CompanyExternalContacts.
            set
            {
                VerifyIsEditable();

                CompanyCollection newCompanyExternalContacts = value;

                if (IsLoading)
                {
                    LoadSpan.CompanyExternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.CompanyExternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(companyExternalContacts, newCompanyExternalContacts))
                {
                    // Also reached when the same instance is set while the part is still unloaded,
                    // since the Unloaded test alone is enough.
                    LoadSpan.CompanyExternalContacts.SetState(LoadSpanState.Dirty);
                }

                companyExternalContacts = newCompanyExternalContacts;

                if (companyExternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(companyExternalContacts.LoadSpan, LoadSpan.CompanyExternalContacts))
                    {
                        // Skipped when the collection already uses the template's span object.
                        LoadSpan.CompanyExternalContacts.Merge(companyExternalContacts.LoadSpan);

                        companyExternalContacts.LoadSpan = LoadSpan.CompanyExternalContacts;
                    }

                    companyExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        companyExternalContacts.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Internal Support Representative Contacts
        /// </summary>
        public SupportRepresentativeCollection SupportRepresentativeInternalContacts
        {
            // Same lazy-load and create steps, checked against
            // LoadSpan.SupportRepresentativeInternalContacts.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Unloaded))
                {
                    if (!LoadSpan.SupportRepresentativeInternalContacts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.SupportRepresentativeInternalContacts.Load = true;
                    }
                    // Fill receives the template itself, with this part's Load flag already true.
                    ServiceContractTemplateService.Fill(this);
                }

                if (supportRepresentativeInternalContacts == null)
                {
                    supportRepresentativeInternalContacts = new SupportRepresentativeCollection();
                    // The collection's own span is merged into the template's span first, then
                    // replaced by it.
                    LoadSpan.SupportRepresentativeInternalContacts.Merge(supportRepresentativeInternalContacts.LoadSpan); ;
                    supportRepresentativeInternalContacts.LoadSpan = LoadSpan.SupportRepresentativeInternalContacts;
                    supportRepresentativeInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        supportRepresentativeInternalContacts.IsReadOnly = true;
                    }
                }
                return supportRepresentativeInternalContacts;
            }
            // Same state rules, applied to LoadSpan.SupportRepresentativeInternalContacts.
            set
            {
                VerifyIsEditable();

                SupportRepresentativeCollection newSupportRepresentativeInternalContacts = value;

                if (IsLoading)
                {
                    LoadSpan.SupportRepresentativeInternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(supportRepresentativeInternalContacts, newSupportRepresentativeInternalContacts))
                {
                    // A different instance or an unloaded part gives Dirty here.
                    LoadSpan.SupportRepresentativeInternalContacts.SetState(LoadSpanState.Dirty);
                }

                supportRepresentativeInternalContacts = newSupportRepresentativeInternalContacts;

                if (supportRepresentativeInternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(supportRepresentativeInternalContacts.LoadSpan, LoadSpan.SupportRepresentativeInternalContacts))
                    {
                        // Runs only when the incoming collection's span is not already the
                        // template's one.
                        LoadSpan.SupportRepresentativeInternalContacts.Merge(supportRepresentativeInternalContacts.LoadSpan);

                        supportRepresentativeInternalContacts.LoadSpan = LoadSpan.SupportRepresentativeInternalContacts;
                    }

                    supportRepresentativeInternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        supportRepresentativeInternalContacts.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// External Support Representative Contacts
        /// </summary>
        public SupportRepresentativeCollection SupportRepresentativeExternalContacts
        {
            // Same lazy-load and create steps, checked against
            // LoadSpan.SupportRepresentativeExternalContacts.
            get
            {
                // If we are not loading, the object is not new, but the contacts are not loaded, fill the load span from the database.
                if ((!IsLoading) && (!IsNew) && (LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Unloaded))
                {
                    if (!LoadSpan.SupportRepresentativeExternalContacts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.SupportRepresentativeExternalContacts.Load = true;
                    }
                    // Fill is reached only while this part is still Unloaded and the template is
                    // neither new nor loading.
                    ServiceContractTemplateService.Fill(this);
                }

                if (supportRepresentativeExternalContacts == null)
                {
                    // Built empty and immediately bound to the template's span, so a later setter
                    // call with this same instance skips the merge.
                    supportRepresentativeExternalContacts = new SupportRepresentativeCollection();
                    LoadSpan.SupportRepresentativeExternalContacts.Merge(supportRepresentativeExternalContacts.LoadSpan); ;
                    supportRepresentativeExternalContacts.LoadSpan = LoadSpan.SupportRepresentativeExternalContacts;
                    supportRepresentativeExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        supportRepresentativeExternalContacts.IsReadOnly = true;
                    }
                }
                return supportRepresentativeExternalContacts;
            }
            // Same state rules, applied to LoadSpan.SupportRepresentativeExternalContacts.
            set
            {
                VerifyIsEditable();

                SupportRepresentativeCollection newSupportRepresentativeExternalContacts = value;

                if (IsLoading)
                {
                    LoadSpan.SupportRepresentativeExternalContacts.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Unloaded) || !ReferenceEquals(supportRepresentativeExternalContacts, newSupportRepresentativeExternalContacts))
                {
                    // A different instance, or any assignment while this part is still unloaded,
                    // marks it Dirty.
                    LoadSpan.SupportRepresentativeExternalContacts.SetState(LoadSpanState.Dirty);
                }

                supportRepresentativeExternalContacts = newSupportRepresentativeExternalContacts;

                if (supportRepresentativeExternalContacts != null)
                {
                    // Sync this object's LoadSpan with the LoadSpan for ChildObjecteles.
                    if (!ReferenceEquals(supportRepresentativeExternalContacts.LoadSpan, LoadSpan.SupportRepresentativeExternalContacts))
                    {
                        LoadSpan.SupportRepresentativeExternalContacts.Merge(supportRepresentativeExternalContacts.LoadSpan);

                        supportRepresentativeExternalContacts.LoadSpan = LoadSpan.SupportRepresentativeExternalContacts;
                    }

                    // Items are locked on every non-null assignment.
                    supportRepresentativeExternalContacts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        supportRepresentativeExternalContacts.IsReadOnly = true;
                    }
                }
            }
        }

        

		/// <summary>
		/// The AdjustedDurationCount property returns the DurationCount value numerically
		/// converted to hours (minutes to hours conversion).
		/// </summary>
		public double AdjustedDurationCount
		{
            // Divides by 60 only when DurationCountType is Hours; any other type returns the count
            // unchanged. 90 gives 1.5 and 100 gives 1.67. Math.Round rounds midpoints to even.
            get { return Math.Round((double)DurationCount / (double)(DurationCountType == DurationCountType.Hours ? 60 : 1), 2); }
		}

		/// <summary>
		/// The AdjustedRemainderValueOne property returns the ReminderValueOne value numerically
		/// converted to hours (minutes to hours conversion).
		/// </summary>
		public double AdjustedRemainderValueOne
		{
			// Converts only when DurationCountType is Hours and ContractType is not Duration.
			// ReminderValueOne 45 gives 0.75 then, and 45 when ContractType is Duration.
			get { return Math.Round((double) ReminderValueOne / (double) (DurationCountType == DurationCountType.Hours && 
                    ContractType != ServiceContractType.Duration ? 60 : 1), 2); }
		}

		/// <summary>
		/// Get a collection of <c>string</c> that holds the blocked dates.
		/// </summary>
		public ArrayList BlockedDates
		{
			// Same lazy-load test as the contact getters, but a null field becomes a plain
			// ArrayList with no span binding or read-only marking.
			get
			{
				// If we are not loading, the object is not new, but the blocked dates are not loaded, fill the load span from the database.
				if ((!IsLoading) && (!IsNew) && (LoadSpan.BlockedDates.State == LoadSpanState.Unloaded)) 
				{
					if (!LoadSpan.BlockedDates.Load)
					{
						LogLazyLoad();
						LoadSpan.BlockedDates.Load = true;
					}
					// Called once the BlockedDates Load flag is true, whether it was set now or
					// earlier.
					ServiceContractTemplateService.Fill(this);
				}

				// Also covers a new template, which never reaches Fill, and a null value set
				// through the setter.
				if (blockedDates == null) 
				{
					blockedDates = new ArrayList();
				}

				return blockedDates;
			}

			// Tracks state like the contact setters but stores the list exactly as given, with no
			// merge or read-only step.
			set
			{
				VerifyIsEditable();

				ArrayList newBlockedDates = value;

				if (IsLoading) 
				{
					LoadSpan.BlockedDates.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.BlockedDates.State == LoadSpanState.Unloaded) || !ReferenceEquals(blockedDates,newBlockedDates)) 
				{
					// Replacing the list with a different ArrayList marks it Dirty; changing items
					// inside the existing list does not pass through here.
					LoadSpan.BlockedDates.SetState(LoadSpanState.Dirty);
				}
				blockedDates = newBlockedDates;
			}
		}
		#endregion

        #region Constructors
        /// <summary>
        /// Passes 0 to the one-argument base constructor and supplies no load span of its own.
        /// </summary>
        public ServiceContractTemplate() : base(0) { }
		
		/// <summary>
		/// Each instance gets a fresh load span built with false, so its Load flags start from that
		/// span's defaults.
		/// </summary>
		public ServiceContractTemplate(int identifier)
			: base(identifier, new ServiceContractTemplateLoadSpan(false))
		{
		}
		
		/// <summary>
		/// Uses the caller's load span as given; Load flags already set on it keep the getters from
		/// logging a lazy load for those parts.
		/// </summary>
		public ServiceContractTemplate(int identifier, ServiceContractTemplateLoadSpan serviceContractTemplateLoadSpan)
			: base(identifier, serviceContractTemplateLoadSpan)
		{
		}
		#endregion
		
		
		#region Methods

		/// <summary>
		/// Calls the base first, then makes each contact collection that already exists read-only.
		/// Collections built later take it from IsReadOnly in their getters, and the blocked dates
		/// list is left as it is.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

            // Null fields are skipped; their getters apply read-only when they build the
            // collection.
            if (customerInternalContacts != null)
            {
                customerInternalContacts.IsReadOnly = true;
            }
            if (customerExternalContacts != null)
            {
                customerExternalContacts.IsReadOnly = true;
            }
            if (companyInternalContacts != null)
            {
                companyInternalContacts.IsReadOnly = true;
            }
            if (companyExternalContacts != null)
            {
                companyExternalContacts.IsReadOnly = true;
            }
            if (supportRepresentativeInternalContacts != null)
            {
                supportRepresentativeInternalContacts.IsReadOnly = true;
            }
            if (supportRepresentativeExternalContacts != null)
            {
                supportRepresentativeExternalContacts.IsReadOnly = true;
            }
		}
		#endregion
    }
}
