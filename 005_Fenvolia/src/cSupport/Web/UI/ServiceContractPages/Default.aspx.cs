/*
 * Code-behind for the page that shows, adds and edits a service contract. CurrentServiceContract
 * builds the contract once per request. It checks that service contracts are switched on, marks
 * the related fields to load, then picks a source: the hidden identifier field on postback, the ID
 * query string on first load, or a new unsaved contract with identifier 0. It writes the
 * identifier back to the hidden field so the next postback finds the same contract.
 * CurrentCustomers keeps only customer identifiers in ViewState between requests and reloads the
 * full collection from them on postback. Failures to load the contract are published, and the user
 * is sent to an error page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;

using Telerik.Web.UI;
using Telerik.Web.UI.Calendar;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Entities;
using System.Collections.Generic;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    /// <summary>
    /// Display / add / edit Service Contract
    /// </summary>
    public partial class Default : LicensedPageBase
    {
        #region Display / Add / Edit Logic

        #region Member Variables
        /// <summary>
        /// Service contract
        /// </summary>
        private ServiceContract _serviceContract;
        
        /// <summary>
        /// Current customers in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CustomerCollection _currentCustomers;
        /// <summary>
        /// Current customers list
        /// </summary>
        public List<int> _currentCustomersList = new List<int>();

        /// <summary>
        /// Current companies in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CompanyCollection _currentCompanies;
        /// <summary>
        /// Current companies list
        /// </summary>
        public List<int> _currentCompaniesList = new List<int>();

        /// <summary>
        /// Current assets in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.AssetCollection _currentAssets;
        /// <summary>
        /// Current assets list
        /// </summary>
        public List<int> _currentAssetsList = new List<int>();

        /// <summary>
        /// Current customer internal contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CustomerCollection _currentCustomerInternalContacts;
        /// <summary>
        /// Current customer internal contacts list
        /// </summary>
        public List<int> _currentCustomerInternalContactsList = new List<int>();

        /// <summary>
        /// Current customer external contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CustomerCollection _currentCustomerExternalContacts;
        /// <summary>
        /// Current customer external contacts list
        /// </summary>
        public List<int> _currentCustomerExternalContactsList = new List<int>();

        /// <summary>
        /// Current company internal contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CompanyCollection _currentCompanyInternalContacts;
        /// <summary>
        /// Current company internal contacts list
        /// </summary>
        public List<int> _currentCompanyInternalContactsList = new List<int>();

        /// <summary>
        /// Current company external contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.CompanyCollection _currentCompanyExternalContacts;
        /// <summary>
        /// Current company external contacts list
        /// </summary>
        public List<int> _currentCompanyExternalContactsList = new List<int>();

        /// <summary>
        /// Current rep internal contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection _currentRepInternalContacts;
        /// <summary>
        /// Current rep internal contacts list
        /// </summary>
        public List<int> _currentRepInternalContactsList = new List<int>();

        /// <summary>
        /// Current rep external contacts in collection
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection _currentRepExternalContacts;
        /// <summary>
        /// Current rep external contacts list
        /// </summary>
        public List<int> _currentRepExternalContactsList = new List<int>();

        /// <summary>
        /// Ensures the expand / collapse logic only iterates through the architecture once per page load(for edit... not click expand / collapse)
        /// </summary>
        private bool allowEditLoaded = false;

        ///<summary>
        ///Previous service contract status
        ///</summary>
        private ServiceContractStatus _previousStatus;

        private ServiceContractCustomNumberConfig customNumberConfig;

        #endregion

        #region Member Properties
        
        /// <summary>
        /// Gets or sets the Service Contract that is being accessed (in page request repetitions)
        /// </summary>
        private ServiceContract CurrentServiceContract
        {
            // The feature check runs on every read, but the load below runs only while
            // _serviceContract is null, so later reads in the same request return the cached
            // instance.
            get
            {
                // make sure service contracts are turned on in the SystemConfig file
                if (!SysConfig.Global.UseServiceContracts)
                {
                    // Passing true ends the response, so when service contracts are disabled
                    // nothing below this line runs.
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Service Contract", true);
                }
                // if the _serviceContract is null, build it out
                if (_serviceContract == null)
                {
                    // The try covers both parsing and lookup, so a malformed identifier or a
                    // failing service call ends in the catch block and its redirect.
                    try
                    {
                        // Create the Service Contract load span
                        ServiceContractLoadSpan currentServiceContractLoadSpan = new ServiceContractLoadSpan(true);
                        // The span built with true, plus each Load flag set below, marks which
                        // parts of the contract and its related entities should come back from the
                        // service call.
                        currentServiceContractLoadSpan.Status.Label.Load = true;
                        currentServiceContractLoadSpan.Status.Type.Load = true;

                        // Customer(s)
                        currentServiceContractLoadSpan.Customers.DisplayName.Load = true;
                        // These customer fields match the ones CurrentCustomers requests in its
                        // own load span, so both paths load the same customer data.
                        currentServiceContractLoadSpan.Customers.EmailAddress.Load = true;
                        currentServiceContractLoadSpan.Customers.Phone.Load = true;
                        currentServiceContractLoadSpan.Customers.Company.Name.Load = true;

                        // Company(s)
                        currentServiceContractLoadSpan.Companies.Name.Load = true;
                        // Companies carry their primary contact's display name and email, reached
                        // through a nested span.
                        currentServiceContractLoadSpan.Companies.Phone.Load = true;
                        currentServiceContractLoadSpan.Companies.PrimaryContact.DisplayName.Load = true;
                        currentServiceContractLoadSpan.Companies.PrimaryContact.EmailAddress.Load = true;
                        
                        // Asset(s)
                        currentServiceContractLoadSpan.Assets.Name.Load = true;
                        // The asset type is loaded through a nested Type.Type span.
                        currentServiceContractLoadSpan.Assets.SerialNumber.Load = true;
                        currentServiceContractLoadSpan.Assets.TagNumber.Load = true;
                        currentServiceContractLoadSpan.Assets.Type.Type.Load = true;

                        // External Contact(s)
                        currentServiceContractLoadSpan.CompanyExternalContacts.Name.Load = true;
                        // Company external contacts take the same fields as companies, except
                        // phone.
                        currentServiceContractLoadSpan.CompanyExternalContacts.PrimaryContact.EmailAddress.Load = true;
                        currentServiceContractLoadSpan.CompanyExternalContacts.PrimaryContact.DisplayName.Load = true;

                        // Internal Contact(s)
                        currentServiceContractLoadSpan.CompanyInternalContacts.Name.Load = true;
                        // Company internal contacts are marked with the same fields as the
                        // external ones above.
                        currentServiceContractLoadSpan.CompanyInternalContacts.PrimaryContact.EmailAddress.Load = true;
                        currentServiceContractLoadSpan.CompanyInternalContacts.PrimaryContact.DisplayName.Load = true;

                        // Customer External Contact(s)
                        currentServiceContractLoadSpan.CustomerExternalContacts.EmailAddress.Load = true;
                        // Customer contacts take email, display name and company name, but not
                        // phone.
                        currentServiceContractLoadSpan.CustomerExternalContacts.DisplayName.Load = true;
                        currentServiceContractLoadSpan.CustomerExternalContacts.Company.Name.Load = true;

                        // Customer Internal Contact(s)
                        currentServiceContractLoadSpan.CustomerInternalContacts.EmailAddress.Load = true;
                        // Customer internal contacts use the same fields as the external ones
                        // above.
                        currentServiceContractLoadSpan.CustomerInternalContacts.DisplayName.Load = true;
                        currentServiceContractLoadSpan.CustomerInternalContacts.Company.Name.Load = true;

                        // Support Rep External Contact(s)
                        currentServiceContractLoadSpan.SupportRepresentativeExternalContacts.EmailAddress.Load = true;
                        // Support representative contacts load only email and display name.
                        currentServiceContractLoadSpan.SupportRepresentativeExternalContacts.DisplayName.Load = true;

                        // Support Rep Internal Contact(s)
                        currentServiceContractLoadSpan.SupportRepresentativeInternalContacts.EmailAddress.Load = true;
                        currentServiceContractLoadSpan.SupportRepresentativeInternalContacts.DisplayName.Load = true;

                        // Service Contract Stuff
                        currentServiceContractLoadSpan.DurationCountType.Load = true;
                        // ModifiedBy is loaded only as far as its display name.
                        currentServiceContractLoadSpan.ModifiedBy.DisplayName.Load = true;

                        // Incidents and Changes
                        currentServiceContractLoadSpan.Incidents.Load = true;
                        // Incidents and changes are flagged as whole collections, with no
                        // per-field span.
                        currentServiceContractLoadSpan.Changes.Load = true;

                        // On postback the identifier comes from the hidden field rather than the
                        // query string, because the line after this block stores it there on every
                        // build.
                        if (this.Page.IsPostBack)
                        {
                            // int.Parse throws on an empty or non-numeric value, which lands in
                            // the catch and redirects to EntryNotFound.
                            int serviceContractIdentifier = int.Parse(uxHiddenField_Identifier.Value);

                            // Identifier 0 marks a contract that has not been saved yet. For
                            // example, a user on the add page posts back before saving, the hidden
                            // field holds "0", and a fresh contract is built instead of being
                            // looked up.
                            if (serviceContractIdentifier == 0)
                            {
                                _serviceContract = new ServiceContract(serviceContractIdentifier, currentServiceContractLoadSpan);
                            }
                            else
                            {
                                _serviceContract = ServiceContractService.Get(serviceContractIdentifier, currentServiceContractLoadSpan);
                            }
                        }
                        else if (Request.QueryString["ID"] != null)
                        {
                            int identifier = int.Parse(Request.QueryString["ID"]);
                            _serviceContract = ServiceContractService.Get(identifier, currentServiceContractLoadSpan);
                            // The Guid field is filled only on first load from an ID; on postback
                            // it keeps whatever value was posted.
                            uxHiddenField_Guid.Value = _serviceContract.Guid.ToString();
                        }
                        else
                        {
                            // With no ID in the query string the page is in add mode, so it starts
                            // a new contract with identifier 0.
                            _serviceContract = new ServiceContract(0, currentServiceContractLoadSpan);
                        }

                        // Opening the page with ID=42 sets this field to "42", so the next
                        // postback takes the postback branch and calls Get(42).
                        uxHiddenField_Identifier.Value = _serviceContract.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        // The original exception is wrapped so the published record keeps both the
                        // cause and the page state below.
                        FenvoliaException exception = new FenvoliaException("Unable to get the specified Service Contract", ex);
                        exception.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                        // The logged identifier comes from the same source the load used: the
                        // hidden field on postback, the query string otherwise.
                        if (this.Page.IsPostBack)
                            exception.AdditionalInformation.Add("Service Contract Identifier", uxHiddenField_Identifier.Value);
                        else
                            exception.AdditionalInformation.Add("Service Contract Identifier", Request.QueryString["ID"]);
                        // Publishing happens before the redirect because the redirect with true
                        // ends the request.
                        ExceptionManager.Publish(exception);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }

                }

                return _serviceContract;
            }

            set
            {
                // Assigning null clears the cached contract but leaves the hidden field as it was,
                // so the next read on postback rebuilds from the old identifier.
                _serviceContract = value;
                if (_serviceContract != null)
                    uxHiddenField_Identifier.Value = _serviceContract.Identifier.ToString();
            }
        }
        
        /// <summary>
        /// Gets or sets a service contract's customers
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public CustomerCollection CurrentCustomers
        {
            // ViewState holds only customer identifiers; the full collection is rebuilt from them
            // at most once per request and cached in _currentCustomers.
            get
            {
                // if the _currentCustomers field is not assigned, load it out
                if (_currentCustomers == null)
                {
                    // if we are in postback and the viewstate has a list of customers, get them
                    if (this.Page.IsPostBack && ViewState["CurrentCustomers"] is List<int> && (ViewState["CurrentCustomers"] as List<int>).Count > 0)
                    {
                        // create a loadspan for customers
                        CustomerLoadSpan loadSpanCustomers = new CustomerLoadSpan();
                        // Display name, email, company name and phone are the same customer fields
                        // the contract load span requests.
                        loadSpanCustomers.DisplayName.Load = true;
                        loadSpanCustomers.EmailAddress.Load = true;
                        loadSpanCustomers.Company.Name.Load = true;
                        loadSpanCustomers.Phone.Load = true;

                        // The stored identifiers are passed as an array and the matching customers
                        // are fetched with the span above.
                        _currentCustomers = Fenvolia.cSupport.Services.CustomerCollectionService.Get((ViewState["CurrentCustomers"] as List<int>).ToArray(), loadSpanCustomers);
                    }

                    // still null, build out the _currentCustomers field
                    if (_currentCustomers == null)
                    {
                        // This is reached on first load, or when the ViewState list is missing or
                        // empty. An empty collection is used and an empty list is stored, so a
                        // missing list and an empty one end up in the same state.
                        _currentCustomers = new CustomerCollection();
                        // The public identifier list is reset so it matches the empty collection.
                        _currentCustomersList = new List<int>();
                        ViewState["CurrentCustomers"] = _currentCustomersList;
                    }
                }

                // return the _currentCustomers field
                return _currentCustomers;
            }

            // The identifier list is rebuilt from the new collection. For example, customers 5 and
            // 9 give [5, 9] in ViewState, and the next postback's getter reloads those two.
            set
            {
                _currentCustomers = value;
                _currentCustomersList = new List<int>();

                // value must not be null, because the foreach would throw before ViewState is
                // updated.
                foreach (Fenvolia.cSupport.Entities.Customer c in _currentCustomers)
                {
                    _currentCustomersList.Add(c.Identifier);
                }

                // Storing the list in ViewState carries it to the next postback, where the getter
                // reloads the customers from it.
                ViewState["CurrentCustomers"] = _currentCustomersList;
            }

        }
        #endregion

        #endregion

    }
}
