/*
 * Reads, writes and deletes Company records through CompanyProvider, and each company's load span
 * decides which fields, collections and referenced entities are touched. The two Get overloads
 * read the base row and then call LoadEntiyCollectionProperties and FillRelatedEntiyProperties,
 * which hand each requested collection or reference to its own service. Fill reloads a company
 * that already exists in memory and leaves alone any collection the caller has marked Dirty. Save
 * validates the company, checks for a duplicate name and then, in one transaction, does one of
 * three things: insert, update, or reinstate a record that is pending deletion. In that same
 * transaction it writes an audit history row and syncs the dirty collections. Delete tries a hard
 * delete first and, on a constraint failure, marks the company pending deletion instead.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service with only static members; its private constructor stops anyone from creating an
    /// instance.
    /// </summary>
    public class CompanyService : ServiceBase
    {

        #region constructors
        private CompanyService()
        {
        }
        #endregion

        #region methods
        #region Get

        /// <summary>
        /// Gets a Company with the specified identifier.
        /// </summary>
        /// <param name="identifier">The Id of the Company to get.</param>
        /// <param name="loadSpan">The load span that determines the amount of data used in loading the Company.</param>
        /// <returns>A Company.</returns>
        public static Company Get(int identifier, CompanyLoadSpan loadSpan)
        {
            // The checks run before a provider is opened, so bad arguments fail without a database
            // call.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            Company company = null;

            // The provider is disposed before the collection and reference loads, and those go
            // through other services.
            using (CompanyProvider provider = new CompanyProvider())
            {
                //Get the object from the DB then
                company = provider.Get(identifier, loadSpan);
            }

            //Load the entity collection properties.
            LoadEntiyCollectionProperties(company);

            //Fill the related entities.
            FillRelatedEntiyProperties(company);

            return company;
        }


        /// <summary>
        /// Gets a Company with the specified name.
        /// </summary>
        /// <param name="name">The name of the Company to get.</param>
        /// <param name="loadSpan">The load span that determines the amount of data used in loading the Company.</param>
        /// <returns>A Company.</returns>
        public static Company Get(string name, CompanyLoadSpan loadSpan)
        {
            // A null name throws ArgumentNullException. A whitespace-only name such as "  " trims
            // to empty and throws ArgumentOutOfRangeException. The trimmed value is used only for
            // this check; the provider receives name as given.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            else if (name.Trim() == string.Empty)
            {
                throw new ArgumentOutOfRangeException("name", name, "The name cannot be blank.");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            Company company = null;

            using (CompanyProvider provider = new CompanyProvider())
            {
                //Get the object from the DB then
                company = provider.Get(name, loadSpan);
            }

            //Load the entity collection properties.
            LoadEntiyCollectionProperties(company);

            //Fill the related entities.
            FillRelatedEntiyProperties(company);

            return company;
        }


        /// <summary>
        /// For each collection whose span has Load set, calls the matching collection service and
        /// replaces the property with its result. The order is groups, customers to notify, reps to
        /// notify, assets, service contracts, customers, then children. Unlike Fill, this does not
        /// skip spans in the Dirty state, because a freshly read company has no caller edits to
        /// protect.
        /// </summary>
        private static void LoadEntiyCollectionProperties(Company company)
        {
            //Fill the groups.
            if (company.LoadSpan.Groups.Load)
            {
                // Every assignment in this method and in Fill is wrapped in SetLoadingStatus(true)
                // and SetLoadingStatus(false). Keep each pair around its setter when adding a
                // collection.
                company.SetLoadingStatus(true);
                company.Groups = GroupCollectionService.GetGroupsForMember(company, company.LoadSpan.Groups);
                company.SetLoadingStatus(false);
            }

            //Fill the other customers to notify.
            if (company.LoadSpan.OtherCustomersToNotify.Load)
            {
                company.SetLoadingStatus(true);
                company.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(company, company.LoadSpan.OtherCustomersToNotify);
                company.SetLoadingStatus(false);
            }

            //Fill the other reps to notify.
            if (company.LoadSpan.OtherRepsToNotify.Load)
            {
                company.SetLoadingStatus(true);
                company.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(company, company.LoadSpan.OtherRepsToNotify);
                company.SetLoadingStatus(false);
            }

            //Fill the assets.
            if (company.LoadSpan.Assets.Load)
            {
                company.SetLoadingStatus(true);
                company.Assets = AssetCollectionService.GetAssetsForWorkItem(company, company.LoadSpan.Assets);
                company.SetLoadingStatus(false);
            }

            //Fill the service contracts.
            if (company.LoadSpan.ServiceContracts.Load)
            {
                company.SetLoadingStatus(true);
                company.ServiceContracts = ServiceContractCollectionService.GetForContainer(company, company.LoadSpan.ServiceContracts);
                company.SetLoadingStatus(false);
            }

            // get the customers belonging to the company
            if (company.LoadSpan.Customers.Load)
            {
                company.SetLoadingStatus(true);
                company.Customers = CustomerCollectionService.GetCompanysCustomers(company, company.LoadSpan.Customers);
                company.SetLoadingStatus(false);
            }

            //Fill the children.
            if (company.LoadSpan.Children.Load)
            {
                company.SetLoadingStatus(true);
                // Children are found by querying companies whose Parent.Identifier equals this
                // company's identifier. For company 12, that returns every company whose parent is
                // 12.
                EntityQuery children = new EntityQuery();
                children.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, company.Identifier));
                company.Children = CompanyCollectionService.Get(children, company.LoadSpan.Children, true);
                company.SetLoadingStatus(false);
            }
        }


        /// <summary>
        /// Fills each single reference (primary contact, service level agreement, cost center, job
        /// function, parent) through its own service. It does so only when three things hold: the
        /// span state is Loaded, the referenced entity is not new, and the reference's span asks
        /// for LoadProperties.
        /// </summary>
        private static void FillRelatedEntiyProperties(Company company)
        {
            //Fill the primary contact.
            if (company.LoadSpan.PrimaryContact.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !company.PrimaryContact.IsNew
                && company.LoadSpan.PrimaryContact.LoadProperties)
            {
                CustomerService.Fill(company.PrimaryContact);
            }

            //Fill the Service Level Agreement.
            if (company.LoadSpan.ServiceLevelAgreement.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !company.ServiceLevelAgreement.IsNew
                && company.LoadSpan.ServiceLevelAgreement.LoadProperties)
            {
                ServiceLevelAgreementService.Fill(company.ServiceLevelAgreement);
            }

            //Fill the Cost Center.
            if (company.LoadSpan.CostCenter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !company.CostCenter.IsNew
                && company.LoadSpan.CostCenter.LoadProperties)
            {
                CostCenterService.Fill(company.CostCenter);
            }

            //Fill the Job Funtion.
            if (company.LoadSpan.JobFunction.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !company.JobFunction.IsNew
                && company.LoadSpan.JobFunction.LoadProperties)
            {
                JobFunctionService.Fill(company.JobFunction);
            }

            //Fill the Parent.
            if (company.LoadSpan.Parent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !company.Parent.IsNew
                && company.LoadSpan.Parent.LoadProperties)
            {
                // Parent goes through this class's Fill, which loads the parent's row and
                // collections but never calls FillRelatedEntiyProperties. The parent's own
                // references therefore stay unfilled, so this step never follows a chain of
                // parents.
                Fill(company.Parent);
            }
        }


        /// <summary>
        /// Loads an existing company in place for other services. It reads nothing at all, not even
        /// collections, unless the company's span has LoadProperties set.
        /// </summary>
        internal static void Fill(Company company)
        {
            ValidateEntity(company, "company");

            if (company.LoadSpan.LoadProperties)
            {
                using (CompanyProvider provider = new CompanyProvider())
                {
                    provider.Fill(company);
                }

                //Fill the groups.
                if (company.LoadSpan.Groups.Load && company.LoadSpan.Groups.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    // After provider.Fill, each requested collection is reloaded only when its
                    // span is not Dirty. This keeps unsaved edits the caller made to that
                    // collection from being overwritten.
                    company.SetLoadingStatus(true);
                    company.Groups = GroupCollectionService.GetGroupsForMember(company, company.LoadSpan.Groups);
                    company.SetLoadingStatus(false);
                }

                //Fill the other customers to notify.
                if (company.LoadSpan.OtherCustomersToNotify.Load && company.LoadSpan.OtherCustomersToNotify.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    company.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(company, company.LoadSpan.OtherCustomersToNotify);
                    company.SetLoadingStatus(false);
                }

                //Fill the other reps to notify.
                if (company.LoadSpan.OtherRepsToNotify.Load && company.LoadSpan.OtherRepsToNotify.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    company.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(company, company.LoadSpan.OtherRepsToNotify);
                    company.SetLoadingStatus(false);
                }

                //Fill the assets.
                if (company.LoadSpan.Assets.Load && company.LoadSpan.Assets.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    company.Assets = AssetCollectionService.GetAssetsForWorkItem(company, company.LoadSpan.Assets);
                    company.SetLoadingStatus(false);
                }

                //Fill the service contracts.
                if (company.LoadSpan.ServiceContracts.Load && company.LoadSpan.ServiceContracts.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    company.ServiceContracts = ServiceContractCollectionService.GetForContainer(company, company.LoadSpan.ServiceContracts);
                    company.SetLoadingStatus(false);
                }

                // get the customers belonging to the company
                if (company.LoadSpan.Customers.Load && company.LoadSpan.Customers.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    company.Customers = CustomerCollectionService.GetCompanysCustomers(company, company.LoadSpan.Customers);
                    company.SetLoadingStatus(false);
                }

                //Fill the children.
                if (company.LoadSpan.Children.Load && company.LoadSpan.Children.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    company.SetLoadingStatus(true);
                    // Uses the same Parent.Identifier query as the Get path.
                    EntityQuery children = new EntityQuery();
                    children.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Parent.Identifier", EntityQuery.SearchFilterCondition.Is, company.Identifier));
                    company.Children = CompanyCollectionService.Get(children, company.LoadSpan.Children, true);
                    company.SetLoadingStatus(false);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes a company and everything in its span that is marked Dirty. It runs as validation,
        /// then the audit entry, then a transaction, then the duplicate check, then the row write,
        /// then the audit save, then the collection saves, then the commit.
        /// </summary>
        public static void Save(Company company)
        {
            ValidateEntity(company, "company", false);

            // When nothing in the span is dirty, Save returns before any validation, transaction
            // or audit entry.
            if (!company.LoadSpan.IsDirty)
            {
                return;
            }

            // This flag is set for new companies and for renames. It also gates the duplicate
            // lookup below, so an update that leaves Name alone never checks for duplicates.
            bool createAuditComment = company.IsNew;

            Company duplicate = null;

            // A new company must have its Guid assigned, meaning the Guid span is Dirty. Whenever
            // Guid is being written, for new or existing companies, Guid.Empty is rejected.
            if (company.IsNew && company.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "company.Guid");
            }

            if (company.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty && company.Guid == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException("company.Guid", company.Guid, "The value is not valid.");
            }

            // A new company must also have Name assigned.
            if (company.IsNew && company.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "company.Name");
            }

            // A dirty Name that is null or exactly "" is rejected. A whitespace-only name such as
            // " " passes here, even though Get(string) rejects it.
            if (company.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                if (company.Name == null)
                {
                    throw new ArgumentNullException("company.Name", "The parameter cannot be null.");
                }
                else if (company.Name == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("company.Name", company.Name, "The value is not valid.");
                }
                else
                {
                    // Renaming an existing company turns on the duplicate check.
                    createAuditComment = true;
                }
            }

            try
            {
                // The audit entry is built before the transaction and before any write, so
                // AuditService.Audit sees the company as the caller left it.
                CompanyAuditHistory auditHistory = new CompanyAuditHistory(0, new CompanyAuditHistoryLoadSpan(true));
                auditHistory.CreatedDate = DateTime.Now;
                auditHistory.Entry = AuditService.Audit(company);

                // The owner reference only needs the representative's DisplayName.
                SupportRepresentativeLoadSpan repLoadSpan = new SupportRepresentativeLoadSpan(false);
                repLoadSpan.DisplayName.Load = true;

                // Any failure while reading the current representative falls back to an empty
                // SupportRepresentative, so a missing owner never blocks the save.
                try
                {
                    auditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, repLoadSpan);
                }
                catch (Exception)
                {
                    auditHistory.Owner = new SupportRepresentative();
                }

                // Everything from here to Commit runs in one transaction, and the catch below
                // rolls it back on any exception.
                TransactionManager.BeginTransaction();

                using (CompanyProvider provider = new CompanyProvider())
                {
                    if (createAuditComment)
                    {
                        // The duplicate's span loads only PendingDeletion, the one field of the
                        // duplicate used below. The company's Name span is also set to load before
                        // the lookup.
                        company.LoadSpan.Name.Load = true;
                        CompanyLoadSpan dupLoadSpan = new CompanyLoadSpan(false);
                        dupLoadSpan.PendingDeletion.Load = true;
                        duplicate = provider.GetDuplicateEntity(company, dupLoadSpan);
                    }
                    // When a duplicate exists, Save either reinstates it or throws. It never
                    // inserts a second company with the same name.
                    if (duplicate != null)
                    {
                        // Reinstating happens only for a new company whose duplicate is pending
                        // deletion. The new company takes the old record's identifier and is
                        // written with Update instead of Insert. An existing company renamed to a
                        // pending-deletion name still throws.
                        if (duplicate.PendingDeletion && company.IsNew)
                        {
                            //If we had a duplicate record that is set for deletion and we are trying to create a duplicate 
                            //(using the same company name) then we undelete the original record with the new record's attributes.
                            company.SetIdentifier(duplicate.Identifier);
                            company.PendingDeletion = false;

                            //Set all dirty property loadspans to the equal the company load span so we can make our call to Update.
                            company.LoadSpan.Number.SetState(LoadSpanState.Dirty);
                            // Together with Number above, these calls mark every scalar field and
                            // the primary contact and service level agreement as Dirty. Update
                            // then writes all of them from the new record over the old row, not
                            // just the fields the caller set.
                            company.LoadSpan.Phone.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.Location.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.Industry.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.Region.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.Comments.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddress1.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddress2.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddress3.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddressCity.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddressState.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddressPostalCode.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.StreetAddressCountry.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddress1.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddress2.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddress3.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddressCity.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddressState.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddressPostalCode.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.MailingAddressCountry.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.PrimaryContact.SetState(LoadSpanState.Dirty);
                            company.LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Dirty);

                            provider.Update(company);
                            // This replaces the entry computed earlier, so a reinstatement is
                            // audited with this fixed text instead of a field-by-field audit.
                            auditHistory.Entry = "\r\n- Company Profile record reinstated via direct entry.";
                        }
                        else
                        {
                            // The exception carries the existing record's identifier and the
                            // attempted Name, so the caller can report which company clashed.
                            DuplicateEntryException dupEx = new DuplicateEntryException("Duplicate entry found.", duplicate.Identifier);
                            dupEx.Parameters.Add("Name", company.Name.ToString());
                            throw dupEx;
                        }
                    }
                    else if (company.IsNew)
                    {
                        provider.Insert(company);
                    }
                    else
                    {
                        provider.Update(company);
                    }

                    // The audit row points to company.Identifier after the write, which for a
                    // reinstatement is the old record's identifier. An audit row is saved on every
                    // path that reaches here, even when no duplicate check ran.
                    auditHistory.Company = new Company(company.Identifier);
                    CompanyAuditHistoryService.Save(auditHistory);
                }

                // Collection saves run after the provider is disposed but still inside the
                // transaction. Each one runs only when its span is Dirty.
                if (company.LoadSpan.Groups.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    GroupService.SaveGroupsForMember(company);
                }

                if (company.LoadSpan.OtherCustomersToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    CustomerService.SaveOthersToNotify(company);
                }

                if (company.LoadSpan.OtherRepsToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    SupportRepresentativeService.SaveOthersToNotify(company);
                }

                if (company.LoadSpan.Assets.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    AssetService.SaveAssetsForWorkItem(company);
                }

                if (company.LoadSpan.ServiceContracts.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    SaveServiceContracts(company);
                }

                // save the customers
                if (company.LoadSpan.Customers.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    SaveCustomers(company);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A duplicate-name failure is rolled back without passing the exception, while any
                // other failure is passed to Rollback(ex). Either way, throw rethrows the original
                // exception unchanged.
                if (TransactionManager.InTransaction)
                {
                    if (ex is DuplicateEntryException)
                    {
                        TransactionManager.ActiveTransaction.Rollback();
                    }
                    else
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }
                }
                throw;
            }

            // Dirty states are cleared only after the commit succeeds. If anything throws, the
            // span stays dirty and the same company can be saved again.
            UpdateDirtyLoadSpanStatuses(company.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes a company. When the row cannot be hard-deleted, the company is instead marked
        /// pending deletion and detached from groups and notify lists.
        /// </summary>
        public static void Delete(Company company)
        {
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                try
                {
                    // A hard delete is tried first. Only FenvoliaConstraintException falls back to
                    // marking the company; any other failure propagates.
                    provider.Delete(company);
                }
                catch (FenvoliaConstraintException)
                {
                    // The PendingDeletion span must be marked for loading before
                    // company.PendingDeletion is read. A company that is already marked is left
                    // unchanged.
                    company.LoadSpan.PendingDeletion.Load = true;
                    if (!company.PendingDeletion)
                    {
                        try
                        {
                            //This delete was done manually, so we are 
                            //supposed to get all of the 'to cascade' relations.
                            TransactionManager.BeginTransaction();

                            // The caller's span is set aside and replaced with an empty span. Only
                            // setting PendingDeletion then makes that field dirty, so the nested
                            // Save writes just that field. The name is not dirty, so no duplicate
                            // check runs, but an audit row is still saved.
                            CompanyLoadSpan loadSpan = company.LoadSpan;
                            company.SetLoadSpan(new CompanyLoadSpan(false));
                            company.PendingDeletion = true;
                            Save(company);

                            // The caller's span is restored with PendingDeletion recorded as
                            // Loaded instead of Dirty, so a later Save does not write it again.
                            loadSpan.PendingDeletion.Load = true;
                            loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);

                            company.SetLoadSpan(loadSpan);

                            // Group memberships and notify entries are removed in the same
                            // transaction as the pending-deletion flag.
                            GroupService.RemoveMemberFromGroups(company);
                            CustomerService.RemoveOthersToNotify(company);
                            TransactionManager.ActiveTransaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            if (TransactionManager.InTransaction)
                            {
                                TransactionManager.ActiveTransaction.Rollback(ex);
                            }
                            throw;
                        }
                    }
                }
            }
        }
        #endregion

        #region AddServiceContractCompany
        /// <summary>
        /// Adds a join between a company and service contract.
        /// </summary>
        /// <param name="serviceContract">service contract containing the company to add</param>
        /// <param name="company">company to add</param>
        public static void AddServiceContractCompany(ServiceContract serviceContract, Company company)
        {
            // Both entities are validated before the provider is opened. The same pattern is used
            // in each join method below.
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.AddServiceContractCompany(serviceContract, company);
            }
        }
        #endregion

        #region RemoveServiceContractCompany
        /// <summary>
        /// Removes a join between a company and service contract
        /// </summary>
        /// <param name="serviceContract">service contract containing the company to remove</param>
        /// <param name="company">company to remove</param>
        public static void RemoveServiceContractCompany(ServiceContract serviceContract, Company company)
        {
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.RemoveServiceContractCompany(serviceContract, company);
            }
        }
        #endregion

        /// <summary>
        /// Only the service contract and the company are validated; the contact type is passed to
        /// the provider as given.
        /// </summary>
        public static void AddServiceContractCompanyContact(ServiceContract serviceContract, Company company, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.AddServiceContractCompanyContact(serviceContract, company, serviceContractContactType);
            }
        }


        public static void RemoveServiceContractCompanyContact(ServiceContract serviceContract, Company company, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContract, "serviceContract");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.RemoveServiceContractCompanyContact(serviceContract, company, serviceContractContactType);
            }
        }


        public static void AddServiceContractTemplateCompanyContact(ServiceContractTemplate serviceContractTemplate, Company company, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.AddServiceContractTemplateCompanyContact(serviceContractTemplate, company, serviceContractContactType);
            }
        }


        public static void RemoveServiceContractTemplateCompanyContact(ServiceContractTemplate serviceContractTemplate, Company company, ServiceContractContactType serviceContractContactType)
        {
            ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.RemoveServiceContractTemplateCompanyContact(serviceContractTemplate, company, serviceContractContactType);
            }
        }


        public static void AddCustomerCompany(Customer customer, Company company)
        {
            ValidateEntity(customer, "customer");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.AddCustomerCompany(customer, company);
            }

        }


        public static void RemoveCustomerCompany(Customer customer, Company company)
        {
            ValidateEntity(customer, "customer");
            ValidateEntity(company, "company");

            using (CompanyProvider provider = new CompanyProvider())
            {
                provider.RemoveCustomerCompany(customer, company);
            }
        }


        /// <summary>
        /// Makes the stored contract links match company.ServiceContracts. With stored {A, B} and
        /// in-memory {B, C}, it removes A, adds C and leaves B untouched. Matching depends on the
        /// collection's Contains.
        /// </summary>
        private static void SaveServiceContracts(Company company)
        {
            // get a list of the current service contracts...
            ServiceContractCollection dbServiceContracts = Fenvolia.cSupport.Services.ServiceContractCollectionService.GetForContainer(company, new ServiceContractLoadSpan(false));
            // Removals are collected first so that dbServiceContracts is not changed while it is
            // being enumerated.
            ServiceContractCollection toRemove = new ServiceContractCollection();

            // find out which contracts we should remove
            foreach (ServiceContract serviceContract in dbServiceContracts)
            {
                if (!company.ServiceContracts.Contains(serviceContract))
                {
                    toRemove.Add(serviceContract);
                }
            }

            // remove them
            foreach (ServiceContract serviceContract in toRemove)
            {
                RemoveServiceContractCompany(serviceContract, company);
                // Dropping removed contracts from the stored list keeps the add pass below
                // comparing against the links that remain.
                dbServiceContracts.Remove(serviceContract);
            }

            // add the new ones
            foreach (ServiceContract serviceContract in company.ServiceContracts)
            {
                if (!dbServiceContracts.Contains(serviceContract))
                {
                    AddServiceContractCompany(serviceContract, company);
                }
            }
        }


        /// <summary>Saves the customers for the company.</summary>
        /// <param name="company">company to save the customers for</param>
        private static void SaveCustomers(Company company)
        {
            // get a list of the current customers...
            CustomerCollection dbCustomers = CustomerCollectionService.GetCompanysCustomers(company, new CustomerLoadSpan(false));
            // Follows the same diff as SaveServiceContracts. For example, with stored {X, Y} and
            // in-memory {Y}, X is removed and nothing is added.
            CustomerCollection toRemove = new CustomerCollection();

            // find out which customers we should remove
            foreach (Customer customer in dbCustomers)
            {
                if (!company.Customers.Contains(customer))
                {
                    toRemove.Add(customer);
                }
            }

            // remove the customers
            foreach (Customer customer in toRemove)
            {
                CustomerService.RemoveCompanyCustomer(company, customer);
                // Keeping dbCustomers current stops the add pass from treating a just-removed
                // customer as still linked.
                dbCustomers.Remove(customer);
            }

            // add the new customers
            foreach (Customer customer in company.Customers)
            {
                if (!dbCustomers.Contains(customer))
                {
                    CustomerService.AddCompanyCustomer(company, customer);
                }
            }
        }
        #endregion
    }
}
