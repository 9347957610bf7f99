/*
 * Loads, fills, validates, saves and deletes service contracts by driving a
 * ServiceContractProvider and the collection services of related entities. Get and Fill read the
 * contract and then load each related collection whose load-span flag asks for it. Save validates
 * the fields marked dirty, checks for a duplicate Number, and writes the contract and its audit
 * entry in one transaction. In the same transaction it syncs each changed relation set against
 * what is stored. Blocked dates are written after the commit, and the load-span statuses are
 * updated last. Each data call opens its own provider in a using block, so none is shared between
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The core class that handles all communication with the cSupport data API for ServiceContract.
    /// </summary>
    public class ServiceContractService : ServiceBase
    {
        #region Constructors

        // The class is static so hide the constructor.
        private ServiceContractService()
        { }

        #endregion

        #region Public Static (Shared in VB.NET) Methods

        /// <summary>
        /// Returns the single instance of <see cref="Fenvolia.cSupport.Entities.ServiceContract"/> having the specified identifier. 
        /// </summary>
        /// <param name="identifier">The identifier of the <see cref="Fenvolia.cSupport.Entities.ServiceContract"/> to retrieve.</param>
        /// <param name="loadSpan">The load span for the ServiceContract.</param>
        /// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.ServiceContract"/> having the specified identifier.</returns>
        /// <exception cref="ArgumentException">Thrown when the identifier is invalid.</exception>
        /// <exception cref="Exception">no ServiceContract exist for the specified identifier.</exception>
        public static ServiceContract Get(int identifier, ServiceContractLoadSpan loadSpan)
        {
            // Validate parameters.
            ValidateIdentifier(identifier);
            // Both checks run before any provider is opened, so a bad identifier or load span
            // throws before the data store is touched.
            ValidateLoadSpan(loadSpan, "loadSpan");

            ServiceContract result = null;

            // Create the provider and retrieve the data.
            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // The provider is disposed when the using block ends. Everything below works on
                // the returned entity and opens fresh providers through the other services.
                result = provider.Get(identifier, loadSpan);
            }

            //Load sub entities
            if (result.LoadSpan.Status.State == LoadSpanState.Loaded && !result.Status.IsNew && result.LoadSpan.Status.LoadProperties)
            {
                // Status, Author and ModifiedBy are filled in a second step only when the provider
                // marked them Loaded, they are not new entities, and their load span asks for
                // their properties. A reference that is new or carries only an identifier is left
                // as the provider returned it.
                ServiceContractStatusService.Fill(result.Status);
            }

            // The same three-part test is used as for Status. Author and ModifiedBy are both
            // filled through SupportRepresentativeService because both hold a
            // SupportRepresentative.
            if (result.LoadSpan.Author.State == LoadSpanState.Loaded && !result.Author.IsNew && result.LoadSpan.Author.LoadProperties)
            {
                SupportRepresentativeService.Fill(result.Author);
            }

            if (result.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded && !result.ModifiedBy.IsNew && result.LoadSpan.ModifiedBy.LoadProperties)
            {
                SupportRepresentativeService.Fill(result.ModifiedBy);
            }

            // Each collection below is fetched only when its Load flag is set. Each assignment is
            // wrapped in SetLoadingStatus(true) and SetLoadingStatus(false); keep that pairing
            // around any new collection added here.
            if (result.LoadSpan.CustomerInternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                // Internal and external customer contacts come from the same service method. Only
                // the ServiceContractContactType argument differs, and the collection's own load
                // span is passed through.
                result.CustomerInternalContacts = CustomerCollectionService.GetServiceContractCustomerContacts(result, result.LoadSpan.CustomerInternalContacts, ServiceContractContactType.InternalContact);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.CustomerExternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                result.CustomerExternalContacts = CustomerCollectionService.GetServiceContractCustomerContacts(result, result.LoadSpan.CustomerExternalContacts, ServiceContractContactType.ExternalContact);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.CompanyInternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                result.CompanyInternalContacts = CompanyCollectionService.GetServiceContractCompanyContacts(result, result.LoadSpan.CompanyInternalContacts, ServiceContractContactType.InternalContact);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.CompanyExternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                result.CompanyExternalContacts = CompanyCollectionService.GetServiceContractCompanyContacts(result, result.LoadSpan.CompanyExternalContacts, ServiceContractContactType.ExternalContact);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.SupportRepresentativeInternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                result.SupportRepresentativeInternalContacts = SupportRepresentativeCollectionService.GetServiceContractRepContacts(result, result.LoadSpan.SupportRepresentativeInternalContacts, ServiceContractContactType.InternalContact);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.SupportRepresentativeExternalContacts.Load)
            {
                result.SetLoadingStatus(true);
                result.SupportRepresentativeExternalContacts = SupportRepresentativeCollectionService.GetServiceContractRepContacts(result, result.LoadSpan.SupportRepresentativeExternalContacts, ServiceContractContactType.ExternalContact);
                result.SetLoadingStatus(false);
            }

            // Customers, Companies and Assets are plain links to the contract with no contact
            // type, so their service calls take only the contract and the load span.
            if (result.LoadSpan.Customers.Load)
            {
                result.SetLoadingStatus(true);
                result.Customers = CustomerCollectionService.GetServiceContractCustomers(result, result.LoadSpan.Customers);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.Companies.Load)
            {
                result.SetLoadingStatus(true);
                result.Companies = CompanyCollectionService.GetServiceContractCompanies(result, result.LoadSpan.Companies);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.Assets.Load)
            {
                result.SetLoadingStatus(true);
                result.Assets = AssetCollectionService.GetServiceContractAssets(result, result.LoadSpan.Assets);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.Attachments.Load)
            {
                EntityQuery query = new EntityQuery();
                // Attachments are matched on the contract's Guid in string form, not on its
                // numeric Identifier, unlike the incidents and changes below.
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Guid", EntityQuery.SearchFilterCondition.Is, result.Guid.ToString()));

                result.SetLoadingStatus(true);
                result.Attachments = ServiceContractAttachmentCollectionService.Get(query, result.LoadSpan.Attachments);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.Incidents.Load)
            {
                EntityQuery query = new EntityQuery();
                // Incidents are selected through a query on the ServiceContract.Identifier path.
                // The query is built fresh for this block only.
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ServiceContract.Identifier", EntityQuery.SearchFilterCondition.Is, result.Identifier));

                result.SetLoadingStatus(true);
                result.Incidents = IncidentCollectionService.Get(query, result.LoadSpan.Incidents, 29);
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.Changes.Load)
            {
                EntityQuery query = new EntityQuery();
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ServiceContract.Identifier", EntityQuery.SearchFilterCondition.Is, result.Identifier));

                result.SetLoadingStatus(true);
                // When change management is off in the global configuration, no query runs and
                // Changes becomes an empty ChangeCollection rather than null. Callers can still
                // enumerate it.
                result.Changes = SysConfig.Global.UseChangeManagement
                                           ? ChangeCollectionService.Get(query, result.LoadSpan.Changes, 5)
                                           : new ChangeCollection();
                result.SetLoadingStatus(false);
            }

            if (result.LoadSpan.BlockedDates.Load)
            {
                result.SetLoadingStatus(true);
                // Blocked dates come back from the provider as an untyped ArrayList, through
                // GetBlockedDates below.
                result.BlockedDates = GetBlockedDates(result);
                result.SetLoadingStatus(false);
            }

            // Collections whose Load flag was false are left as the provider set them.
            return result;
        }

        public static DataSet GetCustomFieldsForServiceContract(ServiceContract serviceContract)
        {
            // This overload passes 0 as eudId. The provider call below receives that value
            // unchanged.
            return GetCustomFieldsForServiceContract(serviceContract, 0);
        }

        public static DataSet GetCustomFieldsForServiceContract(ServiceContract serviceContract, int eudId)
        {
            // A contract not yet saved returns null without opening a provider, so callers must
            // handle a null DataSet.
            if (serviceContract.IsNew)
            {
                return null;
            }
            DataSet result;

            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // The DataSet is built by the provider and returned as is; this method adds no
                // rows or tables.
                result = provider.GetCustomFieldsForServiceContract(serviceContract, eudId);
            }
            return result;
        }

        /// <summary>
        /// Fills the specified <see cref="Fenvolia.cSupport.Entities.ServiceContract"/> using its <see cref="Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan"/>.
        /// </summary>
        /// <param name="serviceContract">The entity to fill.</param>
        internal static void Fill(ServiceContract serviceContract)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract");

            // Nothing at all happens unless the load span asks for properties. The provider first
            // fills the scalar fields, then each requested collection is reloaded. Unlike Get,
            // Fill does not fill the Status, Author or ModifiedBy sub-entities.
            if (serviceContract.LoadSpan.LoadProperties)
            {
                // Create the provider and retrieve the ServiceContract's properties.
                using (ServiceContractProvider provider = new ServiceContractProvider())
                {
                    provider.Fill(serviceContract);
                }

                // A collection whose state is Dirty is skipped, so changes the caller has made to
                // it and not yet saved are not replaced by the stored set. Save later relies on
                // that Dirty state to write those changes.
                if (serviceContract.LoadSpan.CustomerInternalContacts.Load && serviceContract.LoadSpan.CustomerInternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.CustomerInternalContacts = CustomerCollectionService.GetServiceContractCustomerContacts(serviceContract, serviceContract.LoadSpan.CustomerInternalContacts, ServiceContractContactType.InternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.CustomerExternalContacts.Load && serviceContract.LoadSpan.CustomerExternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.CustomerExternalContacts = CustomerCollectionService.GetServiceContractCustomerContacts(serviceContract, serviceContract.LoadSpan.CustomerExternalContacts, ServiceContractContactType.ExternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.CompanyInternalContacts.Load && serviceContract.LoadSpan.CompanyInternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.CompanyInternalContacts = CompanyCollectionService.GetServiceContractCompanyContacts(serviceContract, serviceContract.LoadSpan.CompanyInternalContacts, ServiceContractContactType.InternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.CompanyExternalContacts.Load && serviceContract.LoadSpan.CompanyExternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.CompanyExternalContacts = CompanyCollectionService.GetServiceContractCompanyContacts(serviceContract, serviceContract.LoadSpan.CompanyExternalContacts, ServiceContractContactType.ExternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.SupportRepresentativeInternalContacts.Load && serviceContract.LoadSpan.SupportRepresentativeInternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.SupportRepresentativeInternalContacts = SupportRepresentativeCollectionService.GetServiceContractRepContacts(serviceContract, serviceContract.LoadSpan.SupportRepresentativeInternalContacts, ServiceContractContactType.InternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.SupportRepresentativeExternalContacts.Load && serviceContract.LoadSpan.SupportRepresentativeExternalContacts.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.SupportRepresentativeExternalContacts = SupportRepresentativeCollectionService.GetServiceContractRepContacts(serviceContract, serviceContract.LoadSpan.SupportRepresentativeExternalContacts, ServiceContractContactType.ExternalContact);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.Customers.Load && serviceContract.LoadSpan.Customers.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.Customers = CustomerCollectionService.GetServiceContractCustomers(serviceContract, serviceContract.LoadSpan.Customers);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.Companies.Load && serviceContract.LoadSpan.Companies.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.Companies = CompanyCollectionService.GetServiceContractCompanies(serviceContract, serviceContract.LoadSpan.Companies);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.Assets.Load && serviceContract.LoadSpan.Assets.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    serviceContract.Assets = AssetCollectionService.GetServiceContractAssets(serviceContract, serviceContract.LoadSpan.Assets);
                    serviceContract.SetLoadingStatus(false);
                }

                // Attachments are queried on the Guid string, as in Get, and the Dirty check
                // applies the same way.
                if (serviceContract.LoadSpan.Attachments.Load && serviceContract.LoadSpan.Attachments.State != LoadSpanState.Dirty)
                {
                    EntityQuery query = new EntityQuery();
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Guid", EntityQuery.SearchFilterCondition.Is, serviceContract.Guid.ToString()));

                    serviceContract.SetLoadingStatus(true);
                    serviceContract.Attachments = ServiceContractAttachmentCollectionService.Get(query, serviceContract.LoadSpan.Attachments);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.Incidents.Load && serviceContract.LoadSpan.Incidents.State != LoadSpanState.Dirty)
                {
                    EntityQuery query = new EntityQuery();
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ServiceContract.Identifier", EntityQuery.SearchFilterCondition.Is, serviceContract.Identifier));

                    serviceContract.SetLoadingStatus(true);
                    serviceContract.Incidents = IncidentCollectionService.Get(query, serviceContract.LoadSpan.Incidents, 29);
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.Changes.Load && serviceContract.LoadSpan.Changes.State != LoadSpanState.Dirty)
                {
                    EntityQuery query = new EntityQuery();
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ServiceContract.Identifier", EntityQuery.SearchFilterCondition.Is, serviceContract.Identifier));

                    serviceContract.SetLoadingStatus(true);
                    // This mirrors Get: with change management off, a Changes collection that is
                    // not Dirty is replaced by an empty collection.
                    serviceContract.Changes = SysConfig.Global.UseChangeManagement
                                                   ? ChangeCollectionService.Get(query, serviceContract.LoadSpan.Changes, 5)
                                                   : new ChangeCollection();
                    serviceContract.SetLoadingStatus(false);
                }

                if (serviceContract.LoadSpan.BlockedDates.Load && serviceContract.LoadSpan.BlockedDates.State != LoadSpanState.Dirty)
                {
                    serviceContract.SetLoadingStatus(true);
                    // Blocked dates are reloaded from the store only when their load span is not
                    // Dirty.
                    serviceContract.BlockedDates = GetBlockedDates(serviceContract);
                    serviceContract.SetLoadingStatus(false);
                }
            }
        }


        /// <summary>
        /// Saves the specified <see cref="Fenvolia.cSupport.Entities.ServiceContract"/>.
        /// </summary>
        /// <param name="serviceContract">The entity to save.</param>
        /// <exception cref="ArgumentException">Thrown when the load span of the specified entity is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown when a required parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value of a parameter is not valid.</exception>
        public static void Save(ServiceContract serviceContract)
        {
            // Passing null leaves the stored blocked dates untouched. The two-argument overload
            // only rewrites them when a list is given.
            Save(serviceContract, null);
        }

        public static void Save(ServiceContract serviceContract, List<DateTime> blockedDates)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract", false);

            // Are there any properties to save?
            if (!serviceContract.LoadSpan.IsDirty)
            {
                // Returning here skips validation, the transaction and the blocked dates, even
                // when a blockedDates list was passed. Nothing is written and the load-span
                // statuses stay as they are.
                return;
            }

            // Did we need to query for an exisint ServiceContract
            bool qureyForDuplicate = serviceContract.IsNew;
            // A new contract is always checked for a duplicate. An existing one is checked only
            // when its Number is dirty, which is set further down.
            ServiceContract duplicateWithNumberAndParent = null;

            #region Parameter Validation

            // Guid
            if (serviceContract.IsNew && serviceContract.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                // A new contract must carry a Guid. An existing one may leave the Guid untouched.
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceContract.Guid");
            }
            if (serviceContract.LoadSpan.Guid.State == LoadSpanState.Dirty && serviceContract.Guid == Guid.Empty)
            {
                // A Guid that is marked dirty cannot be Guid.Empty, whether the contract is new or
                // not.
                throw new ArgumentOutOfRangeException("serviceContract.Guid", serviceContract.Guid, "The value is not valid.");
            }

            // Number
            if (serviceContract.IsNew && serviceContract.LoadSpan.Number.State != LoadSpanState.Dirty)
            {
                // Number follows the same rule as Guid: it is required on insert, and checked for
                // content whenever it is dirty.
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceContract.Number");
            }
            if (serviceContract.LoadSpan.Number.State == LoadSpanState.Dirty)
            {
                if (serviceContract.Number == null)
                {
                    // A null Number throws ArgumentNullException, while an empty string throws
                    // ArgumentOutOfRangeException below. Callers can tell the two cases apart by
                    // type.
                    throw new ArgumentNullException("serviceContract.Number", "The parameter cannot be null.");
                }
                if (serviceContract.Number == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("serviceContract.Number", serviceContract.Number, "The value is not valid.");
                }
            }

            //Did the number change?
            if (serviceContract.LoadSpan.Number.State == LoadSpanState.Dirty)
            {
                // A changed Number on an existing contract could clash with another contract, so
                // the duplicate query is turned on.
                qureyForDuplicate = true;
            }

            // Name
            if (serviceContract.IsNew && serviceContract.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
                // Name is only required to be dirty on insert. Its content is not checked here, so
                // an empty name passes.
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceContract.Name");
            }

            if (serviceContract.IsNew && serviceContract.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                // CreatedDate is required on insert. Any dirty value equal to DateTime.MinValue or
                // DateTime.MaxValue is rejected as a placeholder rather than a real date.
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceContract.CreatedDate");
            }
            if (serviceContract.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
            {
                if (serviceContract.CreatedDate == DateTime.MinValue || serviceContract.CreatedDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("serviceContract.CreatedDate", serviceContract.CreatedDate, "The value is not valid.");
                }
            }
            if (serviceContract.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
            {
                // ModifiedDate must be dirty on every save, updates included, so callers have to
                // set it each time before calling Save.
                throw new ArgumentException("The field is required and must be assigned a value.", "serviceContract.ModifiedDate");
            }
            if (serviceContract.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
            {
                if (serviceContract.ModifiedDate == DateTime.MinValue || serviceContract.ModifiedDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("serviceContract.ModifiedDate", serviceContract.ModifiedDate, "The value is not valid.");
                }
            }
            // ExpiredDate is optional. When it is set, the same MinValue and MaxValue rule applies
            // as for the other dates.
            if (serviceContract.LoadSpan.ExpiredDate.State == LoadSpanState.Dirty)
            {
                if (serviceContract.ExpiredDate == DateTime.MinValue || serviceContract.ExpiredDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("serviceContract.ExpiredDate", serviceContract.ExpiredDate, "The value is not valid.");
                }
            }
            if (serviceContract.IsNew && serviceContract.LoadSpan.DaysOpen.State != LoadSpanState.Dirty)
            {
                // DaysOpen, ContractType and Author are required only on insert. The parameter
                // name in these three exceptions has no "serviceContract." prefix.
                throw new ArgumentException("The field is required and must be assigned a value.", "DaysOpen");
            }

            if (serviceContract.IsNew && serviceContract.LoadSpan.ContractType.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "ContractType");
            }

            if (serviceContract.IsNew && serviceContract.LoadSpan.Author.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Author");
            }
            if (serviceContract.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
            {
                // ModifiedBy, like ModifiedDate, must be dirty on every save.
                throw new ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");
            }
     
            #endregion

            //Begin transaction
            TransactionManager.BeginTransaction();
            // Every write from here to the Commit runs in one transaction: the duplicate check,
            // the insert or update, the audit entry and the relation syncs. Any exception reaches
            // the catch below.
            try
            {
                // The audit record starts with identifier 0 and a load span that loads everything.
                // It is only stored further down if it ends up with a non-empty Entry.
                ServiceContractAuditHistory serviceContractAuditHistory = new ServiceContractAuditHistory(0, new ServiceContractAuditHistoryLoadSpan(true));

                // Create the provider and save the ServiceContract.
                using (ServiceContractProvider provider = new ServiceContractProvider())
                {
                    // Check whether a duplicate entry exists.
                    if (qureyForDuplicate)
                    {
                        // Number is marked for loading on the contract's own load span before the
                        // duplicate query, so the search can use it. The load span for the
                        // returned entity asks for no fields.
                        serviceContract.LoadSpan.Number.Load = true; // We want to search for duplicates on Number.
                        ServiceContractLoadSpan loadSpanForDuplicateQuery = new ServiceContractLoadSpan(false);
                        duplicateWithNumberAndParent = provider.GetDuplicateEntity(serviceContract, loadSpanForDuplicateQuery);
                    }

                    if (duplicateWithNumberAndParent != null)
                    {
                        // Throwing inside the try sends the exception through the rollback below,
                        // so nothing written earlier in this transaction is kept. The conflicting
                        // Number is attached as a parameter.
                        throw new DuplicateEntryException("Duplicate entry found.")
                            {
                                Parameters = {{"Number", serviceContract.Number.ToString()}}
                            };
                    }

                    // A dirty DurationCount also makes AdjustedDurationCount dirty, so the
                    // adjusted value is written in the same save. UsedCount and AdjustedUsedCount
                    // below follow the same pairing.
                    if (serviceContract.LoadSpan.DurationCount.State == LoadSpanState.Dirty)
                    {
                        // Set this property to dirty too, so that its value is recalculated.
                        serviceContract.LoadSpan.AdjustedDurationCount.SetState(LoadSpanState.Dirty);
                    }

                    if (serviceContract.LoadSpan.UsedCount.State == LoadSpanState.Dirty)
                    {
                        // Set this property to dirty too, so that its value is recalculated.
                        serviceContract.LoadSpan.AdjustedUsedCount.SetState(LoadSpanState.Dirty);
                    }

                    // The hours-of-operation state is updated before the audit text is built, so
                    // that text can include it.
                    serviceContract.LoadSpan.UpdateHoursOfOperationForAudit();

                    serviceContractAuditHistory.CreatedDate = DateTime.Now;

                    // The audit text is taken before the provider writes the entity. At this point
                    // the load span still marks which fields are being changed.
                    serviceContractAuditHistory.Entry = AuditService.Audit(serviceContract);

                    //Load only the owner's identifier and display name
                    SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                    loadSpan.DisplayName.Load = true;

                    try
                    {
                        // The owner is the current representative, loaded with only the display
                        // name. If reading the current representative throws, the owner falls back
                        // to identifier 0 and the save goes on.
                        serviceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
                    }
                    catch (Exception)
                    {
                        serviceContractAuditHistory.Owner = new SupportRepresentative(0, loadSpan);
                    }

                    // IsNew alone decides between Insert and Update. This is the same flag that
                    // required the insert-only fields above.
                    if (serviceContract.IsNew)
                    {
                        // Insert
                        provider.Insert(serviceContract);
                    }
                    else
                    {
                        // Update
                        provider.Update(serviceContract);
                    }
                }

                //Save the audit entry
                if (!string.IsNullOrEmpty(serviceContractAuditHistory.Entry))
                {
                    // The audit entry is linked to the contract only after Insert or Update, so it
                    // uses the Identifier the entity holds at that point. An empty Entry saves no
                    // history.
                    serviceContractAuditHistory.ServiceContract = new ServiceContract(serviceContract.Identifier);
                    ServiceContractAuditHistoryService.Save(serviceContractAuditHistory);
                }

                // Each relation set is synced only when its state is Dirty, after the contract row
                // exists and inside the same transaction. Attachments are not handled here.
                if (serviceContract.LoadSpan.CustomerInternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveCustomerInternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.CustomerExternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveCustomerExternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.CompanyInternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveCompanyInternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.CompanyExternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveCompanyExternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveSupportRepresentativeInternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Dirty)
                {
                    SaveSupportRepresentativeExternalContacts(serviceContract);
                }

                if (serviceContract.LoadSpan.Customers.State == LoadSpanState.Dirty)
                {
                    SaveCustomers(serviceContract);
                }

                if (serviceContract.LoadSpan.Companies.State == LoadSpanState.Dirty)
                {
                    SaveCompanies(serviceContract);
                }

                if (serviceContract.LoadSpan.Assets.State == LoadSpanState.Dirty)
                {
                    SaveAssets(serviceContract);
                }

                // Attachments are saved separately

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback receives the exception. The InTransaction check keeps a failure
                // without an active transaction from causing a second error.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                // The bare throw rethrows with the original stack trace, and the blocked-date and
                // status steps below do not run.
                throw;
            }

            #region Save blocked dates
            // Blocked dates are written after the commit, so they are not part of the transaction.
            // If this step fails, the contract and its relations are already saved.
            if (blockedDates != null)
            {
                SaveBlockedDates(serviceContract, blockedDates);
                // The entity's BlockedDates becomes a new ArrayList copied from the list passed
                // in, so later changes to the caller's list do not reach it.
                serviceContract.BlockedDates = new ArrayList(blockedDates);
            }
            #endregion

            // Load-span statuses are updated only after every write has succeeded, so an earlier
            // failure leaves the dirty marks in place for a retry.
            UpdateDirtyLoadSpanStatuses(serviceContract.LoadSpan);
        }

        // CustomerInternalContacts
        private static void SaveCustomerInternalContacts(ServiceContract serviceContract)
        {
            // The stored internal customer contacts are read with a load span that loads no
            // properties, because only membership is compared. The sync removes the stored
            // contacts that are no longer in the entity's collection, then adds the entity's
            // contacts that are not stored yet.
            CustomerCollection culturalCustomerContacts =
                CustomerCollectionService.GetServiceContractCustomerContacts(serviceContract, new CustomerLoadSpan(false), ServiceContractContactType.InternalContact);

            //Get all customers who are not in current service contract collection and remove them
            CustomerCollection toRemove = new CustomerCollection();

            // Matching uses the collection's Contains. For example, with stored {A, B} and current
            // {B, C}, A is removed, C is added and B is left alone.
            foreach (Customer customer in culturalCustomerContacts)
            {
                if (!serviceContract.CustomerInternalContacts.Contains(customer))
                {
                    toRemove.Add(customer);
                }
            }
            // Removals are gathered first and carried out afterwards, so the stored collection is
            // not changed while the loop above is still enumerating it.
            foreach (Customer customer in toRemove)
            {
                CustomerService.RemoveServiceContractCustomerContact(serviceContract, customer, ServiceContractContactType.InternalContact);
                culturalCustomerContacts.Remove(customer);
            }

            // For every customer contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Customer customer in serviceContract.CustomerInternalContacts)
            {
                // A contact already stored is skipped, so running the sync twice adds nothing
                // twice.
                if (!culturalCustomerContacts.Contains(customer))
                {
                    CustomerService.AddServiceContractCustomerContact(serviceContract, customer, ServiceContractContactType.InternalContact);
                }
            }
        }

        // CustomerExternalContacts
        private static void SaveCustomerExternalContacts(ServiceContract serviceContract)
        {
            // This is the same remove-then-add sync for external customer contacts. Only the
            // contact type passed to the read, remove and add calls differs.
            CustomerCollection culturalCustomerContacts =
                CustomerCollectionService.GetServiceContractCustomerContacts(serviceContract, new CustomerLoadSpan(false), ServiceContractContactType.ExternalContact);

            //Get all customers who are not in current service contract collection and remove them
            CustomerCollection toRemove = new CustomerCollection();

            foreach (Customer customer in culturalCustomerContacts)
            {
                if (!serviceContract.CustomerExternalContacts.Contains(customer))
                {
                    toRemove.Add(customer);
                }
            }
            foreach (Customer customer in toRemove)
            {
                CustomerService.RemoveServiceContractCustomerContact(serviceContract, customer, ServiceContractContactType.ExternalContact);
                culturalCustomerContacts.Remove(customer);
            }

            // For every customer contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Customer customer in serviceContract.CustomerExternalContacts)
            {
                if (!culturalCustomerContacts.Contains(customer))
                {
                    CustomerService.AddServiceContractCustomerContact(serviceContract, customer, ServiceContractContactType.ExternalContact);
                }
            }
        }

        // CompanyInternalContacts
        private static void SaveCompanyInternalContacts(ServiceContract serviceContract)
        {
            // This sync applies the same pattern to internal company contacts, through
            // CompanyCollectionService and CompanyService.
            CompanyCollection serviceContractCompanyContacts =
                CompanyCollectionService.GetServiceContractCompanyContacts(serviceContract, new CompanyLoadSpan(false), ServiceContractContactType.InternalContact);

            //Get all companies who are not in current service contract collection and remove them
            CompanyCollection toRemove = new CompanyCollection();

            foreach (Company company in serviceContractCompanyContacts)
            {
                if (!serviceContract.CompanyInternalContacts.Contains(company))
                {
                    toRemove.Add(company);
                }
            }
            foreach (Company company in toRemove)
            {
                CompanyService.RemoveServiceContractCompanyContact(serviceContract, company, ServiceContractContactType.InternalContact);
                serviceContractCompanyContacts.Remove(company);
            }

            // For every company contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Company company in serviceContract.CompanyInternalContacts)
            {
                if (!serviceContractCompanyContacts.Contains(company))
                {
                    CompanyService.AddServiceContractCompanyContact(serviceContract, company, ServiceContractContactType.InternalContact);
                }
            }
        }

        // CompanyExternalContacts
        private static void SaveCompanyExternalContacts(ServiceContract serviceContract)
        {
            // This sync covers external company contacts, and is the same as the internal version
            // apart from the contact type.
            CompanyCollection serviceContractCompanyContacts =
                CompanyCollectionService.GetServiceContractCompanyContacts(serviceContract, new CompanyLoadSpan(false), ServiceContractContactType.ExternalContact);

            //Get all companies who are not in current service contract collection and remove them
            CompanyCollection toRemove = new CompanyCollection();

            foreach (Company company in serviceContractCompanyContacts)
            {
                if (!serviceContract.CompanyExternalContacts.Contains(company))
                {
                    toRemove.Add(company);
                }
            }
            foreach (Company company in toRemove)
            {
                CompanyService.RemoveServiceContractCompanyContact(serviceContract, company, ServiceContractContactType.ExternalContact);
                serviceContractCompanyContacts.Remove(company);
            }

            // For every company contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Company company in serviceContract.CompanyExternalContacts)
            {
                if (!serviceContractCompanyContacts.Contains(company))
                {
                    CompanyService.AddServiceContractCompanyContact(serviceContract, company, ServiceContractContactType.ExternalContact);
                }
            }
        }

        // SupportRepresentativeInternalContacts
        private static void SaveSupportRepresentativeInternalContacts(ServiceContract serviceContract)
        {
            // Internal support-representative contacts are synced the same way. Adding goes
            // through AddServiceContractrepContact, spelled as it stands.
            SupportRepresentativeCollection serviceContractRepContacts =
                SupportRepresentativeCollectionService.GetServiceContractRepContacts(serviceContract, new SupportRepresentativeLoadSpan(false), ServiceContractContactType.InternalContact);

            //Get all SupportRepresentatives who are not in current service contract collection and remove them
            SupportRepresentativeCollection toRemove = new SupportRepresentativeCollection();

            foreach (SupportRepresentative SupportRepresentative in serviceContractRepContacts)
            {
                if (!serviceContract.SupportRepresentativeInternalContacts.Contains(SupportRepresentative))
                {
                    toRemove.Add(SupportRepresentative);
                }
            }
            foreach (SupportRepresentative SupportRepresentative in toRemove)
            {
                SupportRepresentativeService.RemoveServiceContractRepContact(serviceContract, SupportRepresentative, ServiceContractContactType.InternalContact);
                serviceContractRepContacts.Remove(SupportRepresentative);
            }

            // For every SupportRepresentative contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (SupportRepresentative SupportRepresentative in serviceContract.SupportRepresentativeInternalContacts)
            {
                if (!serviceContractRepContacts.Contains(SupportRepresentative))
                {
                    SupportRepresentativeService.AddServiceContractrepContact(serviceContract, SupportRepresentative, ServiceContractContactType.InternalContact);
                }
            }
        }

        // SupportRepresentativeExternalContacts
        private static void SaveSupportRepresentativeExternalContacts(ServiceContract serviceContract)
        {
            // External support-representative contacts use the same sync with the ExternalContact
            // type.
            SupportRepresentativeCollection serviceContractRepContacts =
                SupportRepresentativeCollectionService.GetServiceContractRepContacts(serviceContract, new SupportRepresentativeLoadSpan(false), ServiceContractContactType.ExternalContact);

            //Get all SupportRepresentatives who are not in current service contract collection and remove them
            SupportRepresentativeCollection toRemove = new SupportRepresentativeCollection();

            foreach (SupportRepresentative SupportRepresentative in serviceContractRepContacts)
            {
                if (!serviceContract.SupportRepresentativeExternalContacts.Contains(SupportRepresentative))
                {
                    toRemove.Add(SupportRepresentative);
                }
            }
            foreach (SupportRepresentative SupportRepresentative in toRemove)
            {
                SupportRepresentativeService.RemoveServiceContractRepContact(serviceContract, SupportRepresentative, ServiceContractContactType.ExternalContact);
                serviceContractRepContacts.Remove(SupportRepresentative);
            }

            // For every SupportRepresentative contact in the collection, check
            // if it exists in the database and add it accordingly
            foreach (SupportRepresentative SupportRepresentative in serviceContract.SupportRepresentativeExternalContacts)
            {
                if (!serviceContractRepContacts.Contains(SupportRepresentative))
                {
                    SupportRepresentativeService.AddServiceContractrepContact(serviceContract, SupportRepresentative, ServiceContractContactType.ExternalContact);
                }
            }
        }

        /// <summary>
        /// Customers linked to the contract are synced with no contact type, using the
        /// remove-then-add pattern on the customer link itself.
        /// </summary>
        private static void SaveCustomers(ServiceContract serviceContract)
        {
            CustomerCollection serviceContractCustomers =
                CustomerCollectionService.GetServiceContractCustomers(serviceContract, new CustomerLoadSpan(false));

            //Get all customers who are not in current service contract collection and remove them
            CustomerCollection toRemove = new CustomerCollection();

            foreach (Customer customer in serviceContractCustomers)
            {
                if (!serviceContract.Customers.Contains(customer))
                {
                    toRemove.Add(customer);
                }
            }
            foreach (Customer customer in toRemove)
            {
                CustomerService.RemoveServiceContractCustomer(serviceContract, customer);
                serviceContractCustomers.Remove(customer);
            }

            // For every customer in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Customer customer in serviceContract.Customers)
            {
                if (!serviceContractCustomers.Contains(customer))
                {
                    CustomerService.AddServiceContractCustomer(serviceContract, customer);
                }
            }
        }

        /// <summary>
        /// Companies linked to the contract are synced the same way, with membership compared
        /// through CompanyCollection.Contains.
        /// </summary>
        private static void SaveCompanies(ServiceContract serviceContract)
        {
            CompanyCollection serviceContractCompanies =
                CompanyCollectionService.GetServiceContractCompanies(serviceContract, new CompanyLoadSpan(false));

            //Get all companies who are not in current service contract collection and remove them
            CompanyCollection toRemove = new CompanyCollection();

            foreach (Company company in serviceContractCompanies)
            {
                if (!serviceContract.Companies.Contains(company))
                {
                    toRemove.Add(company);
                }
            }
            foreach (Company company in toRemove)
            {
                CompanyService.RemoveServiceContractCompany(serviceContract, company);
                serviceContractCompanies.Remove(company);
            }

            // For every company in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Company company in serviceContract.Companies)
            {
                if (!serviceContractCompanies.Contains(company))
                {
                    CompanyService.AddServiceContractCompany(serviceContract, company);
                }
            }
        }

        /// <summary>
        /// Assets are synced with the same remove-then-add pattern through AssetCollectionService
        /// and AssetService.
        /// </summary>
        private static void SaveAssets(ServiceContract serviceContract)
        {
            AssetCollection serviceContractAssets =
                AssetCollectionService.GetServiceContractAssets(serviceContract, new AssetLoadSpan(false));

            //Get all assets who are not in current service contract collection and remove them
            AssetCollection toRemove = new AssetCollection();

            foreach (Asset asset in serviceContractAssets)
            {
                if (!serviceContract.Assets.Contains(asset))
                {
                    toRemove.Add(asset);
                }
            }
            foreach (Asset asset in toRemove)
            {
                AssetService.RemoveServiceContractAsset(serviceContract, asset);
                serviceContractAssets.Remove(asset);
            }

            // For every asset in the collection, check
            // if it exists in the database and add it accordingly
            foreach (Asset asset in serviceContract.Assets)
            {
                if (!serviceContractAssets.Contains(asset))
                {
                    AssetService.AddServiceContractAsset(serviceContract, asset);
                }
            }
        }


        /// <summary>
        /// Deletes the specified <see cref="Fenvolia.cSupport.Entities.ServiceContract"/>.
        /// </summary>
        /// <param name="serviceContract">The entity to delete.</param>
        /// <exception cref="ArgumentException">Thrown when the load span of the specified entity is invalid.</exception>
        public static void Delete(ServiceContract serviceContract)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract");

            // Create the provider and delete the ServiceContract.
            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // Only the provider's delete runs here, without a transaction. Any handling of
                // related rows is left to the provider.
                provider.Delete(serviceContract);
            }
        }

        #region Blocked Date Methods

        /// <summary>
        /// The stored blocked dates are fully replaced. All existing dates are deleted first, then
        /// each date in the list is added one at a time. An empty list therefore clears every
        /// blocked date.
        /// </summary>
        private static bool SaveBlockedDates(ServiceContract serviceContract, List<DateTime> blockedDates)
        {
            DeleteBlockedDates(serviceContract);

            foreach (DateTime date in blockedDates)
            {
                try
                {
                    // Each date opens its own provider through AddBlockedDate. A date whose add
                    // throws is passed over and the loop goes on with the next one.
                    AddBlockedDate(serviceContract, date);
                }
                catch
                {
                }
            }
            return false;
        }

        private static void DeleteBlockedDates(ServiceContract serviceContract)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract");

            // Create the provider and delete the blocked dates.
            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // One provider call removes every blocked date of the contract. SaveBlockedDates
                // relies on this before adding the new set.
                provider.DeleteBlockedDates(serviceContract);
            }
        }

        private static void AddBlockedDate(ServiceContract serviceContract, DateTime date)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract");

            // Create the provider and add the blocked date.
            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // One date is stored per call, and each call validates the entity and opens its
                // own provider.
                provider.AddBlockedDate(serviceContract, date);
            }
        }

        private static ArrayList GetBlockedDates(ServiceContract serviceContract)
        {
            // Validate parameters.
            ValidateEntity(serviceContract, "serviceContract");

            // Create the provider and retrieve the blocked dates.
            using (ServiceContractProvider provider = new ServiceContractProvider())
            {
                // Returning inside the using block still disposes the provider once the value has
                // been taken.
                return provider.GetBlockedDates(serviceContract);
            }
        }

        #endregion

       
        public static string GetServiceContractLink(ServiceContract serviceContract)
        {
            // The anchor opens the contract page in a new window through onclick and returns false
            // to stop the normal navigation, while href carries the same URL for cases where the
            // script does not run. The virtual path is joined directly to "ServiceContract/", so
            // it must end with a slash: "/tech/" and identifier 42 give
            // "/tech/ServiceContract/default.aspx?ID=42". Only the contract name is HTML-encoded.
            return string.Format(@"<a onclick=""window.open('{0}ServiceContract/default.aspx?ID={1}'); return false;"" href=""{0}ServiceContract/default.aspx?ID={1}"">{2}</a>", SysConfig.Global.TechClientURLVirtualPath, serviceContract.Identifier.ToString(), WebUtility.HtmlEncode(serviceContract.Name));
        }

        #endregion
    }
}
