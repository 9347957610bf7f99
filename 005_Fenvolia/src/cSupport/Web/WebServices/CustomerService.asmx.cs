/*
 * Exposes customer operations as web methods that either go through a per-call
 * CustomerProxyService, which returns DataSets and simple values, or through static entity
 * services driven by load spans. A load span chooses which fields and related objects are filled
 * before an entity is converted by cast into the matching web-service entity type. Each web method
 * is self-contained; the only state kept on the instance is the container released in Dispose.
 * CustomerIsAuthorized holds the most logic, granting read access to a work item through
 * ownership, company, department, location or group rules.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Customer = Fenvolia.cSupport.WebServices.Entities.Customer;
using Location = Fenvolia.cSupport.WebServices.Entities.Location;

namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Summary description for CustomerService
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class CustomerService : System.Web.Services.WebService
    {
        /// <summary>
        /// The shown code never assigns this container, so the null check in Dispose decides
        /// whether anything is released.
        /// </summary>
        private IContainer components;

        public CustomerService()
        {
            InitializeComponent();
        }

        [WebMethod(Description = "Given ID returns the customer information.")]
        public DataSet GetCustomerByID(string strID)
        {
            // A proxy is created and disposed inside each call, so no proxy outlives the request
            // that used it.
            CustomerProxyService proxyService = new CustomerProxyService();
            DataSet ds = proxyService.GetCustomerByID(strID);
            proxyService.Dispose();
            return ds;
        }

        [WebMethod(Description = "Retrieves whether or not customer can view service cost.")]
        public Boolean CanCustomerViewServiceCost(int identifier)
        {
            // Only the CanViewServiceCost flag is marked for loading, because that flag is the
            // only value this method returns.
            CustomerLoadSpan ls = new CustomerLoadSpan();
            ls.CanViewServiceCost.Load = true;
            
            Fenvolia.cSupport.Entities.Customer objCustomer = Fenvolia.cSupport.Services.CustomerService.Get( identifier, ls);

            return objCustomer.CanViewServiceCost;
        }


        /// <summary>
        /// Always builds a new customer entity from the posted data, attaches a company when one is
        /// named, saves it and returns the identifier the entity holds after the save.
        /// </summary>
        [WebMethod(Description = "Saves the customer record.")]
        public virtual int Save(CustomerData objCustomer, string companyName)
        {
            // Trimming runs before the length test, so a name of only spaces counts as empty and
            // no company is attached; a null name throws here.
            companyName = companyName.Trim();
            
            CustomerLoadSpan ls = new CustomerLoadSpan( true );
            ls.Company.DisplayName.Load = true;
            ls.Companies.DisplayName.Load = true;
            // The entity is created with identifier 0 and later gets a new Guid; nothing here
            // looks up an existing customer by login or email first.
            Fenvolia.cSupport.Entities.Customer eudCustomer = new Fenvolia.cSupport.Entities.Customer( 0, ls );
            Company cic;
            if ( companyName.Length > 0 )
            {

                try
                {


                    // A company found by name is reused; only an EntryNotFoundException sends
                    // control to the creation branch below.
                    cic = Fenvolia.cSupport.Services.CompanyService.Get(companyName, new CompanyLoadSpan(false));
                }
                catch (Fenvolia.Exceptions.EntryNotFoundException)
                {
                    // Create new company
                    cic = new Company();
                    // The new company gets the trimmed name and its own Guid and is saved before
                    // it is assigned, so the customer refers to a stored company.
                    cic.Name = companyName;
                    cic.Guid = Guid.NewGuid();
                    Fenvolia.cSupport.Services.CompanyService.Save( cic );
                }
                eudCustomer.Company = cic;
            }
            //Assign the Customer object attributes to the EUD customer object
            eudCustomer.FirstName = objCustomer.FirstName;
            eudCustomer.LastName = objCustomer.LastName;
            eudCustomer.EmailAddress = objCustomer.Email;
            eudCustomer.Phone = objCustomer.Phone;
            eudCustomer.Login = objCustomer.Login;
            eudCustomer.Password = objCustomer.Password;
            eudCustomer.ApprovedToAccessEUD = objCustomer.IsApproved;
            // The source is fixed to the end user desktop whatever the caller sent.
            eudCustomer.Source = CustomerSource.EndUserDesktop;
            eudCustomer.Guid = Guid.NewGuid();

            //Save the EUD customer
            Fenvolia.cSupport.Services.CustomerService.Save( eudCustomer );

            //Return the Identifier
            return eudCustomer.Identifier;
        }

        [WebMethod(Description = "Retrieves the customer from the customer table with the specified login.")]
        public DataSet GetCustomerByLogin(string login)
        {

            // Both lookups run on the same proxy, which the using block disposes even when a call
            // throws.
            using (CustomerProxyService proxy = new CustomerProxyService())
            {

                int intCustomerID = proxy.GetCustomerID(login);
                // The login is first resolved to a numeric ID, which is passed as text because
                // GetCustomerByID takes a string; a login resolving to 42 is sent as "42".
                return proxy.GetCustomerByID(intCustomerID.ToString());
            }
        }

        [WebMethod(Description = "Retrieves all customers from the customer table with the specified email.")]
        public DataSet GetCustomersByEmail(string email)
        {
            using( CustomerProxyService proxy = new CustomerProxyService() )
            {

                return proxy.GetCustomersByEmail( email );
            }
        }

        [WebMethod(Description = "Given Email returns the customer.")]
        public DataSet GetCustomerByEmailAndName( string email, string firstName, string lastName )
        {
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                return proxy.GetCustomerByEmailAndName( email, firstName, lastName );
            }
        }

        [WebMethod(Description = "Given Email returns the customer ID.")]
        public string GetCustomerEmailAddress(string strID)
        {
            CustomerProxyService proxyService = new CustomerProxyService();
            DataSet ds = proxyService.GetCustomerByID(strID);
            proxyService.Dispose();
            // Returns an empty string when the result has no table or the first table has no rows,
            // so a missing customer never reaches the column read.
            if (ds.Tables == null ||
                ds.Tables.Count < 1 ||
                ds.Tables[0].Rows == null ||
                ds.Tables[0].Rows.Count < 1)
            {
                return string.Empty;
            }
            string strResult = "";
            try
            {
                // Any failure while reading the EMAIL column of the first row, such as a missing
                // column or a DBNull value that cannot be cast to string, falls back to an empty
                // string.
                strResult = (string)ds.Tables[0].Rows[0]["EMAIL"];
            }
            catch
            {
                strResult = "";
            }
            return strResult;
        }

        [WebMethod(Description = "Provides authenntication services for customer accounts.")]
        public Boolean AuthenticateCustomer(string login, string password)
        {
            CustomerProxyService proxyService = new CustomerProxyService();
            bool bResult = proxyService.AuthenticateCustomer(login, password);
            proxyService.Dispose();
            return bResult;

        }

        /// <summary>
        /// Returns the asset-owning customers the given customer may see, converted into the
        /// web-service collection type.
        /// </summary>
        [WebMethod(Description = "Retrieves a collection of all customers who are asset owners that can be viewed by the specified customer.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection GetCustomersWithAssets(int currentUserIdentifier)
        {
            // Starting from an empty span, only the fields the returned customers need are loaded,
            // plus the view-rights flags needed for the current user.
            CustomerLoadSpan selectSpan = new CustomerLoadSpan(false);
            selectSpan.DisplayName.Load = true;
            selectSpan.AllowedToViewAssociatedGroupsIncidents.Load = true;
            selectSpan.AllowedToViewCompanyIncidents.Load = true;
            selectSpan.AllowedToViewDepartmentIncidents.Load = true;
            selectSpan.AllowedToViewLocationIncidents.Load = true;
            selectSpan.Company.Name.Load = true;
            selectSpan.Phone.Load = true;
            selectSpan.Location.Load = true;
            selectSpan.EmailAddress.Load = true;
            selectSpan.IsVendor.Load = true;
            selectSpan.AllowedToSelectVendor.Load = true;
            selectSpan.AllowedToSubmitPurchase.Load = true;

            // A non-positive identifier returns an empty collection before any lookup, even though
            // the span has already been built.
            if (currentUserIdentifier <= 0)
            {
                return new Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection();
            }

            // The current user is loaded with the four view-rights flags so that they are set when
            // the user is handed to the collection service.
            Fenvolia.cSupport.Entities.Customer currentUser = Fenvolia.cSupport.Services.CustomerService.Get(currentUserIdentifier, selectSpan);

            // The rights flags are switched off only after the current user has been loaded, so
            // the same span loads the returned customers without them; switching them off earlier
            // would leave the current user without those values.
            selectSpan.AllowedToViewAssociatedGroupsIncidents.Load = false;
            selectSpan.AllowedToViewCompanyIncidents.Load = false;
            selectSpan.AllowedToViewDepartmentIncidents.Load = false;
            selectSpan.AllowedToViewLocationIncidents.Load = false;

            Fenvolia.cSupport.Entities.Collections.CustomerCollection entities = cSupport.Services.CustomerCollectionService.GetCustomersWithAssets(currentUser, selectSpan);

            Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection ret = new Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection();
            foreach (Fenvolia.cSupport.Entities.Customer entity in entities)
            {
                // Each entity is converted to the web-service customer by an explicit cast.
                ret.Add( (Fenvolia.cSupport.WebServices.Entities.Customer)entity );
            }
            return ret;
        }

        [WebMethod(Description = "Given login returns Customer ID of the customer.")]
        public int GetCustomerID(string login)
        {
            // The initial 0 is always overwritten by the proxy result; the value is returned after
            // the using block has disposed the proxy.
            int intCustomerID = 0;
            using (CustomerProxyService proxy = new CustomerProxyService())
            {

                intCustomerID = proxy.GetCustomerID(login);
            }
            return intCustomerID;

        }

        [WebMethod(Description = "Sets password for cusotmer guid.")]
        public Boolean SetForgottenPassword(Guid guid, string password)
        {
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                // The reset Guid is resolved to a customer ID, which is passed to UpdatePassword
                // as text.
                int customerId = proxy.GetCustomerIdByGuid(guid);

                if (proxy.UpdatePassword(customerId.ToString(), password))
                {
                    // The link is deleted only after the password update reports success, so a
                    // failed update leaves it in place and the method returns false.
                    proxy.DeleteForgottenPasswordLink(guid);
                    return true;
                }
            }

            return false;
        }

        [WebMethod(Description = "Given ID and password updates the password of the customer.")]
        public bool UpdatePassword(string strID, string strPassword)
        {
            CustomerProxyService proxyService = new CustomerProxyService();
            Boolean bResult = proxyService.UpdatePassword(strID, strPassword);
            proxyService.Dispose();
            return bResult;
        }

        [WebMethod(Description = "Sends forgotten password Email to the specified email address.")]
        public void SendForgotPasswordForEmail(string email, string eudURL)
        {
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                // The desktop URL is resolved through EndUserDesktopService.FindByURL, and the
                // proxy receives that result, not the raw URL.
                proxy.SendForgottenPasswordForEmail(email, EndUserDesktopService.FindByURL(eudURL));
            }
        }

        [WebMethod(Description = "Sends forgotten password Email to the specified customers email address.")]
        public void SendForgotPasswordForCustomerID(int identifier, string eudURL)
        {
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                proxy.SendForgottenPasswordForCustomerID(identifier, EndUserDesktopService.FindByURL(eudURL));
            }
        }

        [WebMethod(Description = "Ditermins if the Forgotten Email Link is valid.")]
        public bool IsForgottenPasswordLinkValid(Guid guid)
        {
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                return proxy.IsForgottenPasswordLinkValid(guid);
            }
        }


        [WebMethod(Description = "Given the Customer ID, returns if the Customer is approved or not.")]
        public bool IsApproved(int intCustomerID, int intEudID)
        {
            CustomerProxyService proxyService = new CustomerProxyService();

            // Approval is checked for a pair of customer and desktop, so the same customer can get
            // different answers for different desktops.
            bool ret = proxyService.IsApproved(intCustomerID, intEudID);
            proxyService.Dispose();
            return ret;
        }

        [WebMethod(Description = "Gets a customer's support rep location")]
        public int GetCustomerRepLocationById(int id_Customer)
        {
            // Stays 0 when neither the customer's primary group nor the company's primary group
            // has a stored location.
            int result = 0;
            CustomerLoadSpan customerLs = new CustomerLoadSpan( false );
            customerLs.PrimaryGroup.Location.Load = true;
            customerLs.Company.PrimaryGroup.Location.Load = true;
            Fenvolia.cSupport.Entities.Customer objCustomer = Fenvolia.cSupport.Services.CustomerService.Get( id_Customer, customerLs );
            // A location still marked IsNew counts as unassigned; the customer's own primary group
            // wins over the company's, so a new group location with a company group location of 7
            // returns 7.
            if ( !objCustomer.PrimaryGroup.Location.IsNew )
            {
                result = objCustomer.PrimaryGroup.Location.Identifier;
            }
            else if ( !objCustomer.Company.PrimaryGroup.Location.IsNew )
            {
                result = objCustomer.Company.PrimaryGroup.Location.Identifier;
            }

            return result;
        }

        [WebMethod(Description = "Gets a customer's support rep locations")]
        public LocationCollection GetCustomerRepLocationsById(int id_Customer, string eudUrl, bool loadIncidentLocations)
        {
            CustomerLoadSpan customerLs = new CustomerLoadSpan( false );
            customerLs.PrimaryGroup.Location.Load = true;
            customerLs.Company.PrimaryGroup.Location.Load = true;
            // A non-positive identifier uses a blank customer, so the location service still gets
            // an object and the lookup then rests on the desktop URL and the incident flag.
            Fenvolia.cSupport.Entities.Customer objCustomer = id_Customer > 0 ? Fenvolia.cSupport.Services.CustomerService.Get( id_Customer, customerLs ) : new Fenvolia.cSupport.Entities.Customer();

            Fenvolia.cSupport.Entities.LoadSpans.LocationLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.LocationLoadSpan( false );
            // Only location names are loaded for the returned list.
            ls.Name.Load = true;


            Fenvolia.cSupport.Entities.Collections.LocationCollection entities = LocationCollectionService.GetLocationsForCustomerAndEud( ls, objCustomer, eudUrl, loadIncidentLocations );

            Fenvolia.cSupport.WebServices.Entities.Collections.LocationCollection ret = new LocationCollection();
            // Declaring the loop variable as the web-service Location makes foreach apply an
            // explicit conversion to each entity.
            foreach ( Location outerEntity in entities )
            {
                ret.Add( outerEntity );
            }
            return ret;
        }

        /// <summary>
        /// Loads the work item and the customer, then tries each access rule in turn, returning
        /// true on the first match and false when none applies.
        /// </summary>
        [WebMethod(Description = "Returns True if the customer is authorized to view the workItem.")]
        public bool CustomerIsAuthorized(int customerIdentifier, int workItemIdentifier, Fenvolia.cSupport.WebServices.Entities.EntityTypes entityType)
        {
            Fenvolia.cSupport.Entities.LoadSpans.IWorkItemLoadSpan workItemLs = null;
            Fenvolia.cSupport.Entities.IWorkItem workItem = null;

            // Each entity type gets its own empty work item and load span, which
            // WorkItemService.Get then fills by identifier.
            switch(entityType)
            {
                case Fenvolia.cSupport.WebServices.Entities.EntityTypes.Change :
                    workItemLs = new ChangeLoadSpan( false );
                    workItem = new cSupport.Entities.Change();
                    break;
                case Fenvolia.cSupport.WebServices.Entities.EntityTypes.Incident :
                    workItemLs = new IncidentLoadSpan( false );
                    workItem = new cSupport.Entities.Incident();
                    break;
                case Fenvolia.cSupport.WebServices.Entities.EntityTypes.Purchase :
                    workItemLs = new PurchaseLoadSpan( false );
                    workItem = new cSupport.Entities.Purchase();
                    break;
                case Fenvolia.cSupport.WebServices.Entities.EntityTypes.ServiceContract :
                    workItemLs = new ServiceContractLoadSpan( false );
                    workItem = new cSupport.Entities.ServiceContract();
                    (workItemLs as ServiceContractLoadSpan).Companies.Load = true;
                    break;

            }
            // These fields are set through the shared load span interface, so every work item type
            // loads its company and the owning customer's company, department, location and
            // groups.
            workItemLs.Company.Name.Load = true;
            workItemLs.Customer.Company.Load = true;
            workItemLs.Customer.Department.Load = true;
            workItemLs.Customer.Location.Load = true;
            workItemLs.Customer.Groups.Load = true;
            // The empty template is replaced by the loaded work item, and the type checks below
            // test that loaded instance.
            workItem = WorkItemService.Get( workItem, workItemIdentifier, workItemLs );
            
            // The customer is loaded with their companies, department, location, groups and all
            // four view-rights flags, each of which a rule below reads.
            CustomerLoadSpan customerLs = new CustomerLoadSpan();
            customerLs.Company.Load = true;
            customerLs.Companies.Load = true;
            customerLs.Department.Load = true;
            customerLs.Location.Load = true;
            customerLs.Groups.Load = true;
            customerLs.AllowedToViewCompanyIncidents.Load = true;
            customerLs.AllowedToViewDepartmentIncidents.Load = true;
            customerLs.AllowedToViewLocationIncidents.Load = true;
            customerLs.AllowedToViewAssociatedGroupsIncidents.Load = true;
            Fenvolia.cSupport.Entities.Customer currentCustomer = Fenvolia.cSupport.Services.CustomerService.Get( customerIdentifier, customerLs );

            // For a service contract, access comes from being a listed customer, from company
            // rights in single-company or multi-company mode, or from sharing a department or
            // location with a listed customer.
            if ( workItem is ServiceContract )
            {
                ServiceContract serviceContract = workItem as ServiceContract;
                if ( serviceContract.Customers.Contains( currentCustomer ) )
                    return true;  // If it is the customer return true;

                // If companies only are allowed to view Service Contracts then give access if
                // current customer can view all company incidents and Service Contract is part of the company
                if ( !SysConfig.Global.UseMultiLevelCompanies && currentCustomer.AllowedToViewCompanyIncidents &&
                    serviceContract.Companies.Contains( currentCustomer.Company ) )
                    return true;

                //Check to see if the customer is associated with the Company
                if ( SysConfig.Global.UseMultiLevelCompanies && currentCustomer.AllowedToViewCompanyIncidents )
                    foreach ( Company cic in currentCustomer.Companies )
                        if ( serviceContract.Companies.Contains( cic ) )
                            return true;
                
                // Department and location values are lower-cased and trimmed before comparison, so
                // "Sales " matches "sales".
                foreach ( Fenvolia.cSupport.Entities.Customer testCustomer in serviceContract.Customers )
                {
                    if (currentCustomer.AllowedToViewCompanyIncidents && currentCustomer == testCustomer)
                        return true;
                    
                    if ( currentCustomer.AllowedToViewDepartmentIncidents && 
                        currentCustomer.Department.ToLower().Trim() == 
                        testCustomer.Department.ToLower().Trim() )
                        return true;
                    
                    if ( currentCustomer.AllowedToViewLocationIncidents && 
                        currentCustomer.Location.ToLower().Trim() == 
                        testCustomer.Location.ToLower().Trim() )
                        return true;
                }
            } 
            else if (workItem is Incident || workItem is Change || workItem is Purchase)
            {
                //Check to see if the customer is the originator of the incident
                if ( workItem.Customer.IsNew )
                    return false;

                //If the Logged in Customer object is equal to the workItem customer then return true;
                if ( currentCustomer == workItem.Customer )
                    return true;
                
                //Check to see if the customer is in the incidents company and has view company rights.
                if (!SysConfig.Global.UseMultiLevelCompanies && 
                    currentCustomer.AllowedToViewCompanyIncidents &&
                    currentCustomer.Company == workItem.Company)
                    return true;

                //Check to see if the customer is associated with the Company
                if (SysConfig.Global.UseMultiLevelCompanies && 
                    currentCustomer.AllowedToViewCompanyIncidents)
                    foreach (Company cic in currentCustomer.Companies)
                        if (workItem.Company == cic)
                            return true;

                //Check to see if the Eud has viewDepartment rights and the 
                //incident matches the current Eud user department or location
                if (currentCustomer.AllowedToViewDepartmentIncidents && 
                    currentCustomer.Department.ToLower().Trim() == 
                    workItem.Customer.Department.ToLower().Trim() ||
                    currentCustomer.AllowedToViewLocationIncidents && 
                    currentCustomer.Location.ToLower().Trim() == 
                    workItem.Customer.Location.ToLower().Trim())
                    return true;

                // Access is granted when any of the current customer's groups is also one of the
                // work item customer's groups.
                if (currentCustomer.AllowedToViewAssociatedGroupsIncidents)
                    foreach (Group g in currentCustomer.Groups)
                        if (workItem.Customer.Groups.Contains(g))
                            return true;
            } 
            else {
                // Other work item types use the same ownership test, but compare companies through
                // the work item customer's company instead of the work item's own company.
                if (workItem.Customer.IsNew) 
                    return false;

                if (currentCustomer == workItem.Customer)
                    return true;
                //Check to see if the customer is in the incidents company and has view company rights.
                if (currentCustomer.AllowedToViewCompanyIncidents && 
                    currentCustomer.Company == workItem.Customer.Company ||
                    currentCustomer.AllowedToViewDepartmentIncidents && 
                    currentCustomer.Department.ToLower().Trim() ==
                    workItem.Customer.Department.ToLower().Trim() ||
                    currentCustomer.AllowedToViewLocationIncidents && 
                    currentCustomer.Location.ToLower().Trim() == 
                    workItem.Customer.Location.ToLower().Trim())
                    return true;

                else if (currentCustomer.AllowedToViewAssociatedGroupsIncidents)
                    foreach (Group g in currentCustomer.Groups)
                        if(workItem.Customer.Groups.Contains(g))
                            return true;
            }

            // Any case that no rule matched is denied.
            return false;
        }

        [WebMethod(Description = "Gets a customer.")]
        public Fenvolia.cSupport.WebServices.Entities.Customer GetCustomer(int customerIdentifier)
        {
            // The span constructor argument is true and the listed fields, including company and
            // group names, are also requested before the result is cast to the web-service
            // customer.
            CustomerLoadSpan ls = new CustomerLoadSpan( true );
            ls.DisplayName.Load = true;
            ls.EmailAddress.Load = true;
            ls.Location.Load = true;
            ls.Department.Load = true;
            ls.Phone.Load = true;
            ls.Company.DisplayName.Load = true;
            ls.Companies.DisplayName.Load = true;
            ls.IsVendor.Load = true;
            ls.AllowedToSelectVendor.Load = true;
            ls.AllowedToSubmitPurchase.Load = true;
            ls.Groups.Name.Load = true;
            return ( Customer )Fenvolia.cSupport.Services.CustomerService.Get( customerIdentifier, ls );
        }

        [WebMethod(Description = "Gets eud homepage layout for the customer.")]
        public Fenvolia.cSupport.WebServices.Entities.EudHomePageLayoutPreference GetEudHomePageLayout(int userID, int eudID)
        {
            Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan ls = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false);
            // The customer is loaded with an empty span only to supply the object the layout
            // lookup needs.
            Fenvolia.cSupport.Entities.Customer user = Fenvolia.cSupport.Services.CustomerService.Get(userID, ls);
            return (Fenvolia.cSupport.WebServices.Entities.EudHomePageLayoutPreference)Fenvolia.cSupport.Services.CustomerService.GetEudHomePageLayout(user, eudID);
        }

        [WebMethod(Description = "Save eud homepage layout for the customer.")]
        public void SaveEudHomePageLayoutForCustomer(Fenvolia.cSupport.WebServices.Entities.EudHomePageLayoutPreference layoutToSave)
        {
            // Saves a layout by updating the stored record for the same customer and desktop when
            // one exists, otherwise by saving the posted layout as a new record.
            CustomerLoadSpan ls = new CustomerLoadSpan(false);

            Fenvolia.cSupport.Entities.Customer user = Fenvolia.cSupport.Services.CustomerService.Get(layoutToSave.CustomerID, ls);
            Fenvolia.cSupport.Entities.EudHomePageLayoutPreference oldLayout = 
                Fenvolia.cSupport.Services.CustomerService.GetEudHomePageLayout(user, layoutToSave.EudID);
            
            // IsNew on the fetched layout means none is stored for this customer and desktop, so
            // the posted preference is converted and saved as it came.
            if(oldLayout.IsNew)
            {
                Fenvolia.cSupport.Services.EudHomePageLayoutPreferenceService.Save((Fenvolia.cSupport.Entities.EudHomePageLayoutPreference)layoutToSave);
            }
            else
            {
                // The stored record is updated in place so that its existing identity is kept, and
                // the posted values overwrite its fields.
                oldLayout.HomePageLayout = layoutToSave.HomePageLayout;
                oldLayout.CustomerID = layoutToSave.CustomerID;
                oldLayout.EudID = layoutToSave.EudID;
                Fenvolia.cSupport.Services.EudHomePageLayoutPreferenceService.Save(oldLayout);
            }
        }

        [WebMethod(Description = "Given Customer ID returns the companies for that customer.")]
        public CompanyCollection GetCustomersCompanies(int id)
        {
            // Only company names are loaded for the returned collection.
            CompanyLoadSpan ls = new CompanyLoadSpan();
            ls.Name.Load=true;
            CompanyCollection r = new CompanyCollection();
            // The customer is passed as an entity built from the identifier alone, without loading
            // any of its fields.
            foreach( Fenvolia.cSupport.Entities.Company entity in Fenvolia.cSupport.Services.CompanyCollectionService.GetCustomersCompanies( new Fenvolia.cSupport.Entities.Customer( id ), ls ) )
            {
                r.Add( ( Fenvolia.cSupport.WebServices.Entities.Company )entity );
            }
            return r;
        }

        [WebMethod(Description = "Given Customer ID returns the customer's primary company id.")]
        public int GetCustomersPrimaryCompanyId(int id)
        {
            CustomerLoadSpan ls = new CustomerLoadSpan();
            ls.Company.Load = true;
            Fenvolia.cSupport.Entities.Customer objCustomer = Fenvolia.cSupport.Services.CustomerService.Get( id, ls );

            // Returns the identifier of the customer's primary company, which the span loads
            // through the Company relation.
            return objCustomer.Company.Identifier;
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// The container is released only on an explicit dispose and when it exists; the base class
        /// is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
