using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
    #region CompanyAuditHistoryService
    /// <summary>
    /// Provides methods for working with the <see cref="CompanyAuditHistory"/> entity.
    /// </summary>
    public class CompanyAuditHistoryService : ServiceBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyAuditHistoryService"/> class.
        /// </summary>
        private CompanyAuditHistoryService() : base() {}
        #endregion

        #region Get
        /// <summary>
        /// Retrieves the specified <see cref="CompanyAuditHistory"/> entity.
        /// </summary>
        /// <param name="identifier">The ID value of the <see cref="CompanyAuditHistory"/> entity object to retrieve.</param>
        /// <param name="loadSpan">The <see cref="CompanyAuditHistoryLoadSpan"/> object representing the properties that should be loaded.</param>
        /// <returns>A <see cref="CompanyAuditHistory"/> instance that represents the retrieved object.</returns>
        /// <exception cref="ArgumentException"><paramref name="identifier"/> is invalid.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="loadSpan"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="loadSpan"/> is not in the <see cref="LoadSpanState.Unloaded"/> state.</exception>
        /// <exception cref="ObjectNotFoundException">The specified object could not be found.</exception>
        /// <remarks>This method retrieves an object directly from the datasource, without consulting any cache that may be implemented.</remarks>
        public static CompanyAuditHistory Get(int identifier, CompanyAuditHistoryLoadSpan loadSpan)
        {
            //Validate parameters
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            CompanyAuditHistory fetchedCompanyAuditHistory = null;

            //Grab data from the data store.
            using (Providers.CompanyAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.CompanyAuditHistoryProvider())
            {
                // Unlike CategoryService.Get, this reads straight from the provider and never
                // touches the cache.
                fetchedCompanyAuditHistory = provider.Get(identifier, loadSpan);
            }

            //Handle sub-object loading.
            if (fetchedCompanyAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !fetchedCompanyAuditHistory.Owner.IsNew &&
                fetchedCompanyAuditHistory.LoadSpan.Owner.LoadProperties)
            {
                // Owner and Company are filled through their own services, and only when loaded,
                // stored and marked for LoadProperties.
                SupportRepresentativeService.Fill(fetchedCompanyAuditHistory.Owner);
            }

            if (fetchedCompanyAuditHistory.LoadSpan.Company.State == LoadSpanState.Loaded && !fetchedCompanyAuditHistory.Company.IsNew &&
                fetchedCompanyAuditHistory.LoadSpan.Company.LoadProperties)
            {
                CompanyService.Fill(fetchedCompanyAuditHistory.Company);
            }

            return fetchedCompanyAuditHistory;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Completes the loadable properties of the specified <see cref="CompanyAuditHistory"/> entity that have not already 
        /// been filled and are marked to be loaded.
        /// </summary>
        /// <param name="companyAuditHistory">The <see cref="CompanyAuditHistory"/> entity object to fill.</param>
        /// <exception cref="ArgumentNullException"><paramref name="companyAuditHistory"/> is null.</exception>
        internal static void Fill(CompanyAuditHistory companyAuditHistory)
        {
            //Validate parameters
            ValidateEntity(companyAuditHistory, "companyAuditHistory");

            if (companyAuditHistory.LoadSpan.LoadProperties)
            {
                using (Providers.CompanyAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.CompanyAuditHistoryProvider())
                {
                    // Fill reads only this entity's own fields. Unlike Get, it does not fill Owner
                    // or Company.
                    provider.Fill(companyAuditHistory);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves the specified <see cref="CompanyAuditHistory"/> entity to the repository.
        /// </summary>
        /// <param name="companyAuditHistory">The <see cref="CompanyAuditHistory"/> entity to save.</param>
        /// <exception cref="ArgumentNullException"><paramref name="companyAuditHistory"/> is null.</exception>
        public static void Save(CompanyAuditHistory companyAuditHistory)
        {
            //Validate parameters
            ValidateEntity(companyAuditHistory, "companyAuditHistory", false);

            // Do not save anything if nothing is dirty.
            if (!companyAuditHistory.LoadSpan.IsDirty)
            {
                // A new entry with nothing dirty returns here without error and without saving.
                return;
            }

            //Validate the fields to save.
            if (companyAuditHistory.IsNew && companyAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "companyAuditHistory.CreatedDate");
            }
            
            if (companyAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
            {
                // DateTime.MinValue, the default of an unassigned DateTime, is rejected, and so is
                // MaxValue. Any other date passes.
                if (companyAuditHistory.CreatedDate == DateTime.MinValue || companyAuditHistory.CreatedDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("companyAuditHistory.CreatedDate", companyAuditHistory.CreatedDate, "The value is not valid.");
                }
            }

            if (companyAuditHistory.IsNew && companyAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "companyAuditHistory.Entry");
            }
            
            if (companyAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
            {
                if (companyAuditHistory.Entry == null)
                {
                    throw new ArgumentNullException("companyAuditHistory.Entry", "The parameter cannot be null.");
                }
                
                if (companyAuditHistory.Entry == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("companyAuditHistory.Entry", companyAuditHistory.Entry, "The value is not valid.");
                }
            }

            if (companyAuditHistory.IsNew && companyAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
            {
                // A new entry needs CreatedDate, Entry, Owner and Company all assigned. An
                // existing entry may leave any of them unchanged.
                throw new ArgumentException("The field is required and must be assigned a value.", "Owner");
            }
            
            if (companyAuditHistory.IsNew && companyAuditHistory.LoadSpan.Company.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Company");
            }

            //Process the save
            using (Providers.CompanyAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.CompanyAuditHistoryProvider())
            {
                // No transaction is begun here, unlike CategoryService.Save. If Insert or Update
                // throws, the load span stays dirty.
                if (companyAuditHistory.IsNew)
                {
                    provider.Insert(companyAuditHistory);
                }
                else
                {
                    provider.Update(companyAuditHistory);
                }
            }

            //Update the load span statuses for the given object.
            UpdateDirtyLoadSpanStatuses(companyAuditHistory.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified <see cref="CompanyAuditHistory"/> entity from the repository.
        /// </summary>
        /// <param name="companyAuditHistory">The <see cref="CompanyAuditHistory"/> entity to delete.</param>
        /// <exception cref="ArgumentNullException"><paramref name="companyAuditHistory"/> is null.</exception>
        public static void Delete(CompanyAuditHistory companyAuditHistory)
        {
            //Validate parameters
            ValidateEntity(companyAuditHistory, "companyAuditHistory");

            //Process the delete
            using (Providers.CompanyAuditHistoryProvider provider = new Fenvolia.cSupport.Providers.CompanyAuditHistoryProvider())
            {
                // Only this entry is deleted. No related rows are touched and no transaction is
                // begun.
                provider.Delete(companyAuditHistory);
            }
        }
        #endregion
    }
    #endregion
}
