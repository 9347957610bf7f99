/*
 * Reads, validates and writes customer audit history records through CustomerAuditHistoryProvider.
 * Get reads a record by identifier, then fills its owner and customer through their services when
 * their spans ask for it. Fill reloads an existing record in place. Save checks the required
 * fields and then inserts or updates, without opening a transaction of its own. Delete hands the
 * record straight to the provider.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service with only static members; its private constructor stops anyone from creating an
    /// instance.
    /// </summary>
    public class CustomerAuditHistoryService : ServiceBase
    {
        #region Constructors
        #region private CustomerAuditHistoryService()
        private CustomerAuditHistoryService()
        {

        }
        #endregion
        #endregion

        #region Methods
        #region Get
        /// <summary>
        /// Gets a CustomerAuditHistory with the specified identifier.
        /// </summary>
        /// <param name="identifier">The Id of the CustomerAuditHistory to get.</param>
        /// <param name="loadSpan">The load span that determines the amount of data used in loading the customerAuditHistory.</param>
        /// <returns>A CustomerAuditHistory.</returns>
        public static CustomerAuditHistory Get(int identifier, CustomerAuditHistoryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            CustomerAuditHistory customerAuditHistory = null;

            using (CustomerAuditHistoryProvider provider = new CustomerAuditHistoryProvider())
            {
                //Get the object from the DB then
                customerAuditHistory =  provider.Get(identifier, loadSpan);
            }
        
            //Fill the owner.
            if (customerAuditHistory.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !customerAuditHistory.Owner.IsNew
                && customerAuditHistory.LoadSpan.Owner.LoadProperties)
            {
                // The owner and customer are filled only when their span is Loaded, the referenced
                // entity is not new, and its span asks for LoadProperties.
                SupportRepresentativeService.Fill(customerAuditHistory.Owner);
            }

            //Fill the customer.
            if (customerAuditHistory.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded && !customerAuditHistory.Customer.IsNew
                && customerAuditHistory.LoadSpan.Customer.LoadProperties)
            {
                CustomerService.Fill(customerAuditHistory.Customer);
            }

            return customerAuditHistory;
        }
        #endregion

        #region Fill
        internal static void Fill(CustomerAuditHistory customerAuditHistory)
        {
            ValidateEntity(customerAuditHistory, "customerAuditHistory");

            // Nothing is read unless the record's span has LoadProperties set.
            if (customerAuditHistory.LoadSpan.LoadProperties)
            {
                using (CustomerAuditHistoryProvider provider = new CustomerAuditHistoryProvider())
                {
                    provider.Fill(customerAuditHistory);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Save returns without touching the database when no field in the span is dirty.
        /// </summary>
        public static void Save(CustomerAuditHistory customerAuditHistory)
        {
            ValidateEntity(customerAuditHistory, "customerAuditHistory", false);

            if (!customerAuditHistory.LoadSpan.IsDirty)
            {
                return;
            }

            // A new record must have CreatedDate assigned. Whenever CreatedDate is written,
            // DateTime.MinValue and DateTime.MaxValue are rejected.
            if (customerAuditHistory.IsNew && customerAuditHistory.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "customerAuditHistory.CreatedDate");
            }

            if (customerAuditHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                if (customerAuditHistory.CreatedDate == DateTime.MinValue || customerAuditHistory.CreatedDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("customerAuditHistory.CreatedDate", customerAuditHistory.CreatedDate, "The value is not valid.");
                }
            }

            // A new record must have Entry assigned. A dirty Entry that is null or exactly "" is
            // rejected, while whitespace passes.
            if (customerAuditHistory.IsNew && customerAuditHistory.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("Audit history cannot be empty.", "customerAuditHistory.Entry");
            }

            if (customerAuditHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                if (customerAuditHistory.Entry == null)
                {
                    throw new ArgumentNullException("customerAuditHistory.Entry", "The parameter cannot be null.");
                }
                else if (customerAuditHistory.Entry == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("customerAuditHistory.Entry", customerAuditHistory.Entry, "The value is not valid.");
                }
            }

            // A new record also needs Owner and Customer marked Dirty. Only the span state is
            // checked here, not the referenced entities.
            if (customerAuditHistory.IsNew && customerAuditHistory.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Owner");
            }

            if (customerAuditHistory.IsNew && customerAuditHistory.LoadSpan.Customer.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Customer");
            }

            using (CustomerAuditHistoryProvider provider = new CustomerAuditHistoryProvider())
            {
                // IsNew chooses Insert over Update.
                if (customerAuditHistory.IsNew)
                {
                    provider.Insert(customerAuditHistory);
                }
                else
                {
                    provider.Update(customerAuditHistory);
                }
            }

            // Dirty states are cleared only after the provider call returns. If it throws, they
            // stay dirty.
            UpdateDirtyLoadSpanStatuses(customerAuditHistory.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// There is no pending-deletion fallback here, so any provider failure reaches the caller.
        /// </summary>
        public static void Delete(CustomerAuditHistory customerAuditHistory)
        {
            ValidateEntity(customerAuditHistory, "customerAuditHistory");

            using (CustomerAuditHistoryProvider provider = new CustomerAuditHistoryProvider())
            {
                provider.Delete(customerAuditHistory);
            }
        }
        #endregion
        #endregion
    }
}
