using System;
using System.Collections.Generic;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.Collections;

using cSupportEntities = Fenvolia.cSupport.Entities;
using cSupportDomainObjects = Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides functionality for services related to Fenvolia.cSupport.Entities.Collections.ServiceContractCollection types.
    /// </summary>
    public class ServiceContractCollectionService : ServiceBase
    {
        #region Private Constructors

        /// <summary>
        /// The constructor is private and every member is static, so callers use the class only
        /// through its static methods and never create an instance.
        /// </summary>
        private ServiceContractCollectionService() { }

        #endregion

        #region Public Static Methods

        #region Get Methods

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCollection collection.
        /// </summary>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.</returns>
        public static cSupportEntities.Collections.ServiceContractCollection Get(ServiceContractLoadSpan loadSpan)
        {
            // The load span goes to ServiceBase.ValidateLoadSpan before any provider is created,
            // so a provider is opened only after that check has returned.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The using block disposes the provider as soon as the return value has been computed,
            // and also if the call throws.
            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCollection collection.
        /// </summary>
        /// <param name="query">Specified search query criteria.</param>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.</returns>
        public static cSupportEntities.Collections.ServiceContractCollection Get(EntityQuery query, ServiceContractLoadSpan loadSpan)
        {
            // A null query is rejected with ArgumentNullException before the load span is checked,
            // so a call with both arguments null reports the query.
            if (query == null) throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCollection collection.
        /// </summary>
        /// <param name="query">Specified search query criteria.</param>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.</returns>
        public static cSupportEntities.Collections.ServiceContractCollection Get(EntityQuery query, ServiceContractLoadSpan loadSpan, int commandTimeout)
        {
            // Same checks as the two-argument overload. commandTimeout itself is not checked and
            // reaches the provider unchanged, so its range and units are whatever the provider
            // accepts.
            if (query == null) throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.Get(query, loadSpan, commandTimeout);
            }
        }

        #endregion
        #region GetCount Methods

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractCollection items.</returns>
        public static int GetCount()
        {
            // Passing null selects the query overload, and that overload does no null check, so
            // the null query is forwarded unchanged to GetCollectionCount.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractCollection items per the specified search query criteria.</returns>
        public static int GetCount(EntityQuery query)
        {
            // Unlike the Get overloads, nothing is checked here; a null query is allowed and is
            // how GetCount() asks for the total.
            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.GetCollectionCount(query);
            }
        }

        #endregion

        #region GetForContainer

        /// <summary>
        /// Gets all service contracts for a given service contract container.
        /// </summary>
        /// <param name="container">The container for which the service contracts are to be returned.</param>
        /// <param name="loadSpan">The load span.</param>
        public static cSupportEntities.Collections.ServiceContractCollection GetForContainer(cSupportEntities.IServiceContractContainer container, ServiceContractLoadSpan loadSpan)
        {
            // Only the load span is checked. The container, including null, is forwarded as given,
            // so any rule about it belongs to the provider's GetForContainer.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.GetForContainer(container, loadSpan);
            }
        }

        #endregion
        #region GetForWorkItem

        /// <summary>
        /// Gets service contracts ordered first by service contract name and then by customer / asset relationship for a giving Customer / Company or Asset(s) using the
        /// the default load span for either Customer, Company, Asset / EndUserDesktop service contract loading.
        /// </summary>
        /// <param name="customer">The customer for which to load service contract.</param>
        /// <param name="company">The company for which to load service contract.</param>
        /// <param name="assetIds">The comma separated list of unique identifiers identifying the assets for which to load service contract.</param>
        /// <param name="entityType">The associated entity type.</param>
        public static ServiceContractCollection GetForWorkItem(Customer customer, Company company, string assetIds, EntityTypes entityType)
        {
            // An end user desktop identifier of 0 fails every eudIdentifier > 0 test in the full
            // overload. No desktop is loaded, the extra count, date and status fields are not
            // requested, ContractID is loaded instead, and neither the status filter nor the
            // duplicate check runs.
            return ServiceContractCollectionService.GetForWorkItem(customer, company, assetIds, entityType, 0);
        }

        /// <summary>
        /// Gets service contracts ordered first by service contract name and then by customer / asset relationship for a giving Customer / Company or Asset(s) using the
        /// the default load span for either Customer, Company, Asset / EndUserDesktop service contract loading.
        /// </summary>
        /// <param name="customer">The customer for which to load service contract.</param>
        /// <param name="company">The company for which to load service contract.</param>
        /// <param name="assetIds">The comma separated list of unique identifiers identifying the assets for which to load service contract.</param>
        /// <param name="entityType">The associated entity type.</param>
        /// <param name="eudIdentifier">The unique identifier identifying the end user desktop for which to load service contracts.</param>
        public static ServiceContractCollection GetForWorkItem(Customer customer, Company company, string assetIds, EntityTypes entityType, int eudIdentifier)
        {
            // Result list built up by the walks below; contracts are appended in walk order and
            // sorted only at the end.
            ServiceContractCollection serviceContracts = new ServiceContractCollection();

            // Starts empty so the asset walk further down does nothing when no asset identifiers
            // are supplied.
            AssetCollection assets = new AssetCollection();

            // Load type specfic service contracts
            //
            DurationCountType entityTypeSearch = DurationCountType.None;

            // Maps the work item kind to the duration count flag used in the contract filter:
            // ServiceRequest gives Incidents, WorkOrder gives ServiceOrders, and any other entity
            // type leaves None.
            if (entityType == EntityTypes.ServiceRequest) entityTypeSearch = DurationCountType.Incidents;
            else if (entityType == EntityTypes.WorkOrder) entityTypeSearch = DurationCountType.ServiceOrders;

            cSupportDomainObjects.EndUserDesktop eud;
            // statuses stays an empty collection unless a desktop is loaded. It is read only
            // inside eudIdentifier > 0 checks, so the empty default never takes part in filtering.
            ServiceContractStatusCollection statuses = new ServiceContractStatusCollection();

            if (eudIdentifier > 0)
            {
                // The desktop is fetched only for a positive identifier. The returned desktop and
                // its ServiceContract must be non-null for the next line to succeed.
                eud = EndUserDesktopService.Get(eudIdentifier);
                // StatusesToDisplay becomes the list of allowed statuses for every later loop. If
                // it has no entries, every contract fails the Contains test and the method returns
                // an empty collection.
                statuses = eud.ServiceContract.StatusesToDisplay;
            }

            // customer must be non-null, since IsNew is read on it. A saved customer is reloaded
            // by Identifier with the span below, replacing the local parameter; a new customer is
            // kept as passed, and its existing ServiceContracts and Assets collections are walked
            // as they stand.
            if (!customer.IsNew)
            {
                //load the customer's service contracts
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan();
                // Each Load flag requests one field. The same base set of contract fields (name,
                // number, contract type, duration count type, status type, custom number, duration
                // label, hours-of-operation flag) is requested at every level, because the filter
                // below reads Status.Type, ContractType and DurationCountType.
                customerLoadSpan.DisplayName.Load = true;
                customerLoadSpan.Company.Load = true;

                //customer service contracts
                customerLoadSpan.ServiceContracts.Name.Load = true;
                customerLoadSpan.ServiceContracts.Number.Load = true;
                customerLoadSpan.ServiceContracts.ContractType.Load = true;
                customerLoadSpan.ServiceContracts.DurationCountType.Load = true;
                customerLoadSpan.ServiceContracts.Status.Type.Load = true;
                customerLoadSpan.ServiceContracts.CustomNumber.Load = true;
                customerLoadSpan.ServiceContracts.DurationLabel.Load = true;
                customerLoadSpan.ServiceContracts.WithinHoursOfOperation.Load = true;

                //customer's company service contracts
                customerLoadSpan.Company.Name.Load = true;
                customerLoadSpan.Company.ServiceContracts.Name.Load = true;
                customerLoadSpan.Company.ServiceContracts.Number.Load = true;
                customerLoadSpan.Company.ServiceContracts.ContractType.Load = true;
                customerLoadSpan.Company.ServiceContracts.DurationCountType.Load = true;
                customerLoadSpan.Company.ServiceContracts.Status.Type.Load = true;
                customerLoadSpan.Company.ServiceContracts.CustomNumber.Load = true;
                customerLoadSpan.Company.ServiceContracts.DurationLabel.Load = true;
                customerLoadSpan.Company.ServiceContracts.WithinHoursOfOperation.Load = true;

                //customer asset service contracts
                customerLoadSpan.Assets.Name.Load = true;
                customerLoadSpan.Assets.ServiceContracts.Name.Load = true;
                customerLoadSpan.Assets.ServiceContracts.Number.Load = true;
                customerLoadSpan.Assets.ServiceContracts.ContractType.Load = true;
                customerLoadSpan.Assets.ServiceContracts.DurationCountType.Load = true;
                customerLoadSpan.Assets.ServiceContracts.Status.Type.Load = true;
                customerLoadSpan.Assets.ServiceContracts.CustomNumber.Load = true;
                customerLoadSpan.Assets.ServiceContracts.DurationLabel.Load = true;
                customerLoadSpan.Assets.ServiceContracts.WithinHoursOfOperation.Load = true;

                //customer's company asset service contracts
                customerLoadSpan.Company.Assets.ServiceContracts.Name.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.Number.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.ContractType.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.DurationCountType.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.Status.Type.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.CustomNumber.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.DurationLabel.Load = true;
                customerLoadSpan.Company.Assets.ServiceContracts.WithinHoursOfOperation.Load = true;

                // With a desktop, the usage counts, start and end dates, comments, creation date
                // and status labels and position are requested at all four levels. Without one,
                // only ContractID is added. The same split recurs for the company and asset spans
                // below.
                if (eudIdentifier > 0)
                {
                    //customer service contracts
                    customerLoadSpan.ServiceContracts.DurationCount.Load = true;
                    customerLoadSpan.ServiceContracts.UsedCount.Load = true;
                    customerLoadSpan.ServiceContracts.DurationEnd.Load = true;
                    customerLoadSpan.ServiceContracts.DurationStart.Load = true;
                    customerLoadSpan.ServiceContracts.Comments.Load = true;
                    customerLoadSpan.ServiceContracts.CreatedDate.Load = true;
                    customerLoadSpan.ServiceContracts.Status.EudLabel.Load = true;
                    customerLoadSpan.ServiceContracts.Status.Label.Load = true;
                    customerLoadSpan.ServiceContracts.Status.Position.Load = true;

                    //customer's company service contracts
                    customerLoadSpan.Company.ServiceContracts.DurationCount.Load = true;
                    customerLoadSpan.Company.ServiceContracts.UsedCount.Load = true;
                    customerLoadSpan.Company.ServiceContracts.DurationEnd.Load = true;
                    customerLoadSpan.Company.ServiceContracts.DurationStart.Load = true;
                    customerLoadSpan.Company.ServiceContracts.Comments.Load = true;
                    customerLoadSpan.Company.ServiceContracts.CreatedDate.Load = true;
                    customerLoadSpan.Company.ServiceContracts.Status.EudLabel.Load = true;
                    customerLoadSpan.Company.ServiceContracts.Status.Label.Load = true;
                    customerLoadSpan.Company.ServiceContracts.Status.Position.Load = true;

                    //customer asset service contracts
                    customerLoadSpan.Assets.ServiceContracts.DurationCount.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.UsedCount.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.DurationEnd.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.DurationStart.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.Comments.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.CreatedDate.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.Status.EudLabel.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.Status.Label.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.Status.Position.Load = true;

                    //customer's company asset service contracts
                    customerLoadSpan.Company.Assets.ServiceContracts.DurationCount.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.UsedCount.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.DurationEnd.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.DurationStart.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.Comments.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.CreatedDate.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.Status.EudLabel.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.Status.Label.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.Status.Position.Load = true;

                }
                else
                {
                    customerLoadSpan.ServiceContracts.ContractID.Load = true;
                    customerLoadSpan.Company.ServiceContracts.ContractID.Load = true;
                    customerLoadSpan.Assets.ServiceContracts.ContractID.Load = true;
                    customerLoadSpan.Company.Assets.ServiceContracts.ContractID.Load = true;
                }

                // Reassigning customer means every later loop reads the reloaded object rather
                // than the caller's instance; the caller's own reference is not changed.
                customer = CustomerService.Get(customer.Identifier, customerLoadSpan);
            }

            // Same pattern as the customer block: company must be non-null, a saved company is
            // reloaded by Identifier, and a new one is walked as passed.
            if (!company.IsNew)
            {
                //load the company's service contracts
                CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan();
                companyLoadSpan.Name.Load = true;

                //company's service contracts
                companyLoadSpan.ServiceContracts.Name.Load = true;
                companyLoadSpan.ServiceContracts.Number.Load = true;
                companyLoadSpan.ServiceContracts.ContractType.Load = true;
                companyLoadSpan.ServiceContracts.DurationCountType.Load = true;
                companyLoadSpan.ServiceContracts.Status.Type.Load = true;
                companyLoadSpan.ServiceContracts.CustomNumber.Load = true;
                companyLoadSpan.ServiceContracts.DurationLabel.Load = true;
                companyLoadSpan.ServiceContracts.WithinHoursOfOperation.Load = true;

                //company asset service contracts
                companyLoadSpan.Assets.Name.Load = true;
                companyLoadSpan.Assets.ServiceContracts.Name.Load = true;
                companyLoadSpan.Assets.ServiceContracts.Number.Load = true;
                companyLoadSpan.Assets.ServiceContracts.ContractType.Load = true;
                companyLoadSpan.Assets.ServiceContracts.DurationCountType.Load = true;
                companyLoadSpan.Assets.ServiceContracts.Status.Type.Load = true;
                companyLoadSpan.Assets.ServiceContracts.CustomNumber.Load = true;
                companyLoadSpan.Assets.ServiceContracts.DurationLabel.Load = true;
                companyLoadSpan.Assets.ServiceContracts.WithinHoursOfOperation.Load = true;

                // Desktop-specific fields or ContractID, chosen by the same positive-identifier
                // test as for the customer span.
                if (eudIdentifier > 0)
                {
                    //company service contracts
                    companyLoadSpan.ServiceContracts.DurationCount.Load = true;
                    companyLoadSpan.ServiceContracts.UsedCount.Load = true;
                    companyLoadSpan.ServiceContracts.DurationEnd.Load = true;
                    companyLoadSpan.ServiceContracts.DurationStart.Load = true;
                    companyLoadSpan.ServiceContracts.Comments.Load = true;
                    companyLoadSpan.ServiceContracts.CreatedDate.Load = true;
                    companyLoadSpan.ServiceContracts.Status.EudLabel.Load = true;
                    companyLoadSpan.ServiceContracts.Status.Label.Load = true;
                    companyLoadSpan.ServiceContracts.Status.Position.Load = true;

                    //company asset service contracts
                    companyLoadSpan.Assets.ServiceContracts.DurationCount.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.UsedCount.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.DurationEnd.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.DurationStart.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.Comments.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.CreatedDate.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.Status.EudLabel.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.Status.Label.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.Status.Position.Load = true;
                }
                else
                {
                    companyLoadSpan.ServiceContracts.ContractID.Load = true;
                    companyLoadSpan.Assets.ServiceContracts.ContractID.Load = true;
                }

                // The reloaded company supplies both the contracts labelled 'Company' and the
                // assets labelled 'Customer's Company Asset' in the loops below.
                company = CompanyService.Get(company.Identifier, companyLoadSpan);
            }

            // Assets are loaded only when assetIds has content and is not exactly "0". A list such
            // as "0,5" still passes this test, and both values are parsed.
            if (!String.IsNullOrEmpty(assetIds) && assetIds != "0")
            {
                // Each comma-separated piece is parsed with int.Parse. "12,40" gives 12 and 40,
                // and spaces around a number are accepted. An empty piece from "12,,40", a
                // trailing comma, or any non-numeric text throws FormatException before anything
                // is queried.
                string[] tempAssetIdentifiers = assetIds.Split(",".ToCharArray());

                List<int> assetIdentifiers = new List<int>();

                foreach (string assetId in tempAssetIdentifiers)
                {
                    assetIdentifiers.Add(int.Parse(assetId));
                }

                EntityQuery assetsQuery = new EntityQuery();
                // A single In filter on Identifier fetches every listed asset in one query. For
                // "12,40" the filter value is the array [12, 40]; repeated identifiers are passed
                // through as given.
                assetsQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In, assetIdentifiers.ToArray()));

                //Load the asset's service contracts
                AssetLoadSpan assetLoadSpan = new AssetLoadSpan();
                // The asset span requests the same base contract fields for the asset, its owners,
                // the owners' companies and the asset's companies, plus the asset and company
                // names.
                assetLoadSpan.Name.Load = true;

                //asset service contracts
                assetLoadSpan.ServiceContracts.Name.Load = true;
                assetLoadSpan.ServiceContracts.Number.Load = true;
                assetLoadSpan.ServiceContracts.ContractType.Load = true;
                assetLoadSpan.ServiceContracts.DurationCountType.Load = true;
                assetLoadSpan.ServiceContracts.Status.Type.Load = true;
                assetLoadSpan.ServiceContracts.CustomNumber.Load = true;
                assetLoadSpan.ServiceContracts.DurationLabel.Load = true;
                assetLoadSpan.ServiceContracts.WithinHoursOfOperation.Load = true;

                //asset owner service contracts
                assetLoadSpan.Owners.ServiceContracts.Name.Load = true;
                assetLoadSpan.Owners.ServiceContracts.Number.Load = true;
                assetLoadSpan.Owners.ServiceContracts.ContractType.Load = true;
                assetLoadSpan.Owners.ServiceContracts.DurationCountType.Load = true;
                assetLoadSpan.Owners.ServiceContracts.Status.Type.Load = true;
                assetLoadSpan.Owners.ServiceContracts.CustomNumber.Load = true;
                assetLoadSpan.Owners.ServiceContracts.DurationLabel.Load = true;
                assetLoadSpan.Owners.ServiceContracts.WithinHoursOfOperation.Load = true;

                //asset owner company service contracts
                assetLoadSpan.Owners.Company.Name.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.Name.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.Number.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.ContractType.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.DurationCountType.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.Status.Type.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.CustomNumber.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.DurationLabel.Load = true;
                assetLoadSpan.Owners.Company.ServiceContracts.WithinHoursOfOperation.Load = true;

                //asset company service contracts
                assetLoadSpan.Companies.Name.Load = true;
                assetLoadSpan.Companies.ServiceContracts.Name.Load = true;
                assetLoadSpan.Companies.ServiceContracts.Number.Load = true;
                assetLoadSpan.Companies.ServiceContracts.ContractType.Load = true;
                assetLoadSpan.Companies.ServiceContracts.DurationCountType.Load = true;
                assetLoadSpan.Companies.ServiceContracts.Status.Type.Load = true;
                assetLoadSpan.Companies.ServiceContracts.CustomNumber.Load = true;
                assetLoadSpan.Companies.ServiceContracts.DurationLabel.Load = true;
                assetLoadSpan.Companies.ServiceContracts.WithinHoursOfOperation.Load = true;

                // Desktop fields or ContractID again. In both branches, the owner-company level
                // keeps only the base fields.
                if (eudIdentifier > 0)
                {
                    //asset service contracts
                    assetLoadSpan.ServiceContracts.DurationCount.Load = true;
                    assetLoadSpan.ServiceContracts.UsedCount.Load = true;
                    assetLoadSpan.ServiceContracts.DurationEnd.Load = true;
                    assetLoadSpan.ServiceContracts.DurationStart.Load = true;
                    assetLoadSpan.ServiceContracts.Comments.Load = true;
                    assetLoadSpan.ServiceContracts.CreatedDate.Load = true;
                    assetLoadSpan.ServiceContracts.Status.EudLabel.Load = true;
                    assetLoadSpan.ServiceContracts.Status.Label.Load = true;
                    assetLoadSpan.ServiceContracts.Status.Position.Load = true;

                    //asset owner service contracts
                    assetLoadSpan.Owners.ServiceContracts.DurationCount.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.UsedCount.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.DurationEnd.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.DurationStart.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.Comments.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.CreatedDate.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.Status.EudLabel.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.Status.Label.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.Status.Position.Load = true;

                    //asset company service contracts
                    assetLoadSpan.Companies.ServiceContracts.DurationCount.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.UsedCount.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.DurationEnd.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.DurationStart.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.Comments.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.CreatedDate.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.Status.EudLabel.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.Status.Label.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.Status.Position.Load = true;

                }
                else
                {
                    assetLoadSpan.ServiceContracts.ContractID.Load = true;
                    assetLoadSpan.Owners.ServiceContracts.ContractID.Load = true;
                    assetLoadSpan.Companies.ServiceContracts.ContractID.Load = true;
                }

                // assets is replaced only here and stays the empty collection when the identifier
                // test above fails.
                assets = AssetCollectionService.Get(assetsQuery, assetLoadSpan);
            }

            //
            // Now let's go through and find all the appropriate service contracts
            //
            //Customer service contracts
            foreach (ServiceContract serviceContract in customer.ServiceContracts)
            {
                // The label is written before the filter runs, so every visited contract gets it,
                // whether or not it is added. It reads 'Customer - ' followed by the customer's
                // DisplayName.
                serviceContract.DisplayForEntity = String.Format("{0} - {1}", "Customer", customer.DisplayName);
                bool addServiceContract = true;

                // With a desktop, a contract is skipped when its Status is not in
                // StatusesToDisplay or when serviceContracts already contains it. Without a
                // desktop neither test runs, so no duplicate check is made on that path.
                if (eudIdentifier > 0)
                {
                    if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                    {
                        addServiceContract = false;
                    }
                }

                if (addServiceContract == true)
                {
                    // Only contracts whose status type is Open go on to the contract type test.
                    if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                    {
                        // Duration contracts always pass. Any other contract passes when its
                        // DurationCountType shares a bit with entityTypeSearch or with
                        // DurationCountType.All. For a WorkOrder item, a non-Duration contract
                        // whose flags include ServiceOrders passes on the first test, and the All
                        // test is then not evaluated.
                        if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                        {
                            serviceContracts.Add(serviceContract);
                        }
                    }
                }
            }

            //Customer company service contracts
            foreach (ServiceContract serviceContract in company.ServiceContracts)
            {
                // Same label-then-filter sequence over the reloaded company's own contracts,
                // labelled 'Company - ' followed by its DisplayName.
                serviceContract.DisplayForEntity = String.Format("{0} - {1}", "Company", company.DisplayName);
                bool addServiceContract = true;

                if (eudIdentifier > 0)
                {
                    // The Contains check compares against everything gathered so far, so the order
                    // of these loops decides which path is kept for a contract reached more than
                    // once.
                    if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                    {
                        addServiceContract = false;
                    }
                }

                if (addServiceContract == true)
                {
                    if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                    {
                        // For a ServiceRequest item, entityTypeSearch is Incidents, so a
                        // non-Duration company contract passes when its flags share a bit with
                        // Incidents or with All.
                        if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                        {
                            serviceContracts.Add(serviceContract);
                        }
                    }
                }
            }

            //Customer asset service contracts
            foreach (Asset asset in customer.Assets)
            {
                foreach (ServiceContract serviceContract in asset.ServiceContracts)
                {
                    // Contracts on each of the customer's assets, labelled 'Customer Asset - '
                    // followed by the asset Name, under the same status, Open and contract type
                    // tests.
                    serviceContract.DisplayForEntity = String.Format("Customer Asset - {0}", asset.Name);
                    bool addServiceContract = true;

                    if (eudIdentifier > 0)
                    {
                        if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                        {
                            addServiceContract = false;
                        }
                    }

                    if (addServiceContract == true)
                    {
                        if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                        {
                            if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                            {
                                serviceContracts.Add(serviceContract);
                            }
                        }
                    }
                }
            }

            //Customer's company asset service contracts
            foreach (Asset asset in company.Assets)
            {
                foreach (ServiceContract serviceContract in asset.ServiceContracts)
                {
                    // This loop walks company.Assets, the assets of the company argument reloaded
                    // above, labelled 'Customer's Company Asset - ' followed by the asset Name.
                    serviceContract.DisplayForEntity = String.Format("Customer's Company Asset - {0}", asset.Name);
                    bool addServiceContract = true;

                    if (eudIdentifier > 0)
                    {
                        if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                        {
                            addServiceContract = false;
                        }
                    }

                    if (addServiceContract == true)
                    {
                        if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                        {
                            if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                            {
                                serviceContracts.Add(serviceContract);
                            }
                        }
                    }
                }
            }

            //Going through and pulling all the contracts off all the assets
            foreach (Asset asset in assets)
            {
                //Asset service contracts
                foreach (ServiceContract serviceContract in asset.ServiceContracts)
                {
                    // Each asset from assetIds contributes three sources: its own contracts, its
                    // owners' contracts and its companies' contracts, all under the same filter.
                    serviceContract.DisplayForEntity = String.Format("{0} - {1}", "Asset", asset.Name);
                    bool addServiceContract = true;

                    if (eudIdentifier > 0)
                    {
                        if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                        {
                            addServiceContract = false;
                        }
                    }

                    if (addServiceContract == true)
                    {
                        if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                        {
                            if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                            {
                                serviceContracts.Add(serviceContract);
                            }
                        }
                    }
                }

                //Asset owner service contracts
                foreach (Customer owner in asset.Owners)
                {
                    foreach (ServiceContract serviceContract in owner.ServiceContracts)
                    {
                        // Owner contracts are labelled 'Asset Owner - ' followed by the owner's
                        // DisplayName.
                        serviceContract.DisplayForEntity = String.Format("Asset Owner - {0}", owner.DisplayName);
                        bool addServiceContract = true;

                        if (eudIdentifier > 0)
                        {
                            if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                            {
                                addServiceContract = false;
                            }
                        }

                        if (addServiceContract == true)
                        {
                            if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                            {
                                if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                                {
                                    serviceContracts.Add(serviceContract);
                                }
                            }
                        }
                    }
                }

                //Asset company service contracts
                foreach (Company company2 in asset.Companies)
                {
                    foreach (ServiceContract serviceContract in company2.ServiceContracts)
                    {
                        // The loop variable is company2 because company is still in scope as the
                        // reloaded company argument.
                        serviceContract.DisplayForEntity = String.Format("Asset Company - {0}", company2.DisplayName);
                        bool addServiceContract = true;

                        if (eudIdentifier > 0)
                        {
                            if (statuses.Contains(serviceContract.Status) == false || serviceContracts.Contains(serviceContract) == true)
                            {
                                addServiceContract = false;
                            }
                        }

                        if (addServiceContract == true)
                        {
                            if (serviceContract.Status.Type == ServiceContractStatusTypes.Open)
                            {
                                if (serviceContract.ContractType == ServiceContractType.Duration || (serviceContract.ContractType != ServiceContractType.Duration && (((int)entityTypeSearch & serviceContract.DurationCountType) > 0 || (serviceContract.ContractType != ServiceContractType.Duration && (DurationCountType.All & serviceContract.DurationCountType) > 0))))
                                {
                                    serviceContracts.Add(serviceContract);
                                }
                            }
                        }
                    }
                }
            }

            // Sorting happens once, after every source has been gathered, using GenericComparer
            // keyed on "Name".
            serviceContracts.Sort(new GenericComparer<ServiceContract>(0, "Name"));
            // The returned collection holds the filtered contracts with their DisplayForEntity
            // labels set; when nothing passes, an empty collection is returned.
            return serviceContracts;
        }

        /// <summary>
        /// Gets service contracts ordered first by service contract name and then by customer / asset relationship for a giving Customer and Asset(s) using the
        /// the default load span for Asset / EndUserDesktop service contract loading.
        /// </summary>
        /// <param name="customer">The customer for which to load service contract.</param>
        /// <param name="assetIds">The comma separated list of unique identifiers identifying the assets for which to load service contract.</param>
        /// <param name="entityType">The associated entity type.</param>
        public static int GetForWorkItemCount(Customer customer, string assetIds, EntityTypes entityType)
        {
            // Counting variant: contracts are gathered into a local collection only to take Count.
            // There is no status, type or duplicate filtering and no desktop handling.
            ServiceContractCollection serviceContracts = new ServiceContractCollection();
            AssetCollection assets = new AssetCollection();

            // The customer span loads whole ServiceContracts collections for the customer and its
            // company rather than single fields. customer must be non-null, and a new customer is
            // used as passed.
            if (!customer.IsNew)
            {
                //load the customer's service contracts
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan();

                //customer service contracts
                customerLoadSpan.ServiceContracts.Load = true;
                customerLoadSpan.Company.ServiceContracts.Load = true;
                customer = CustomerService.Get(customer.Identifier, customerLoadSpan);
            }

            // Unlike GetForWorkItem, only null or empty skips this block, so assetIds "0" is
            // parsed and queried as asset 0.
            if (!String.IsNullOrEmpty(assetIds))
            {
                string[] tempAssetIdentifiers = assetIds.Split(",".ToCharArray());

                List<int> assetIdentifiers = new List<int>();

                foreach (string assetId in tempAssetIdentifiers)
                {
                    // Same parsing as GetForWorkItem: any empty or non-numeric piece throws
                    // FormatException.
                    assetIdentifiers.Add(int.Parse(assetId));
                }

                EntityQuery assetsQuery = new EntityQuery();
                assetsQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In, assetIdentifiers.ToArray()));

                //Load the asset's service contracts
                AssetLoadSpan assetLoadSpan = new AssetLoadSpan();

                //asset service contracts
                assetLoadSpan.ServiceContracts.Load = true;

                // The assets come back with their own ServiceContracts requested through the span.
                assets = AssetCollectionService.Get(assetsQuery, assetLoadSpan);
            }

            //
            // Now let's go through and find all the appropriate service contracts
            //
            //Customer service contracts
            foreach (ServiceContract serviceContract in customer.ServiceContracts)
            {
                // Every contract is added without a check, so the result adds up the sizes of the
                // walked collections.
                serviceContracts.Add(serviceContract);
            }

            //Customer company service contracts
            foreach (ServiceContract serviceContract in customer.Company.ServiceContracts)
            {
                // customer.Company is read whether or not the customer was reloaded, so it must be
                // non-null here.
                serviceContracts.Add(serviceContract);
            }

            //Going through and pulling all the contracts off all the assets
            foreach (Asset asset in assets)
            {
                //Asset service contracts
                foreach (ServiceContract serviceContract in asset.ServiceContracts)
                {
                    // Only each asset's own contracts and its owners' contracts are counted; the
                    // asset's companies are not walked here.
                    serviceContracts.Add(serviceContract);
                }

                //Asset owner service contracts
                foreach (Customer owner in asset.Owners)
                {
                    foreach (ServiceContract serviceContract in owner.ServiceContracts)
                    {
                        serviceContracts.Add(serviceContract);
                    }
                }
            }
            // Worked count: a customer with 2 contracts, a company with 1, and one asset with 3
            // contracts and one owner holding 2 gives 2 + 1 + 3 + 2 = 8.
            return serviceContracts.Count;
        }

        /// <summary>
        /// Pass-through: eudIdentifier, query, loadSpan and customerIds go to the provider
        /// unchanged. There is no load span validation or null check here, and the provider is
        /// disposed after the call.
        /// </summary>
        public static ServiceContractCollection GetServiceContractsForEud(int eudIdentifier, EntityQuery query, ServiceContractLoadSpan loadSpan, string customerIds)
        {

            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.GetServiceContractsForEud(eudIdentifier, query, loadSpan, customerIds);
            }
        }

        /// <summary>
        /// Count counterpart of GetServiceContractsForEud. It takes the same filters without the
        /// load span and also forwards them without checks.
        /// </summary>
        public static int GetServiceContractsForEudCount(int eudIdentifier, EntityQuery query,  string customerIds)
        {

            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.GetServiceContractsForEudCount(eudIdentifier, query, customerIds);
            }
        }
        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCollection collection.
        /// </summary>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCollection.</returns>
        public static ServiceContractCollection Get(ServiceContractLoadSpan loadSpan, ServiceContractStatusTypes types)
        {
            
            // This overload skips ValidateLoadSpan, so the given loadSpan and status types reach
            // the provider's Get as they are.
            using (ServiceContractCollectionProvider mgr = new ServiceContractCollectionProvider())
            {
                return mgr.Get(loadSpan,types);
            }
        }

        #endregion

        #endregion
    }
}
