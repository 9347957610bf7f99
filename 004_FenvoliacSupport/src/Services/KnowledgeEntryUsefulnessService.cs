using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Manages the retrieval and persistence of <see cref="KnowledgeEntryUsefulness" /> instances.
    /// </summary>
    public class KnowledgeEntryUsefulnessService: ServiceBase
    {
        #region Constructors

        private KnowledgeEntryUsefulnessService()
        {
               
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets an instance of <see cref="KnowledgeEntryUsefulness" />.
        /// </summary>
        /// <param name="identifier">The identifier of the knowledgeEntryUsefulness to load.</param>
        /// <param name="loadSpan">The <see cref="KnowledgeEntryUsefulnessLoadSpan" /> that defines the properties to load.</param>
        /// <returns>An instance of <see cref="KnowledgeEntryUsefulness" />.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="identifier" /> is less than zero.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="loadSpan" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="loadSpan" /> contains dirty properties.
        /// </exception>
        public static KnowledgeEntryUsefulness Get(int identifier, KnowledgeEntryUsefulnessLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            KnowledgeEntryUsefulness newObj;

            using (KnowledgeEntryUsefulnessProvider provider = new KnowledgeEntryUsefulnessProvider())
            {
                newObj = provider.Get(identifier, loadSpan);
            }

            // A related entity is filled only when its reference was loaded, points at a stored
            // record (IsNew false) and the span asks for its properties. A reference that is
            // unloaded or new is returned as is.
            if (newObj.LoadSpan.KnowledgeEntry.State == LoadSpanState.Loaded &&
                newObj.KnowledgeEntry.IsNew == false &&
                newObj.LoadSpan.KnowledgeEntry.LoadProperties == true)
            {
                KnowledgeEntryService.Fill(newObj.KnowledgeEntry);
            }

            if (newObj.LoadSpan.Customer.State == LoadSpanState.Loaded &&
                newObj.Customer.IsNew == false &&
                newObj.LoadSpan.Customer.LoadProperties == true)
            {
                CustomerService.Fill(newObj.Customer);
            }

            if (newObj.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded &&
                newObj.SupportRepresentative.IsNew == false &&
                newObj.LoadSpan.SupportRepresentative.LoadProperties == true)
            {
                SupportRepresentativeService.Fill(newObj.SupportRepresentative);
            }

            return newObj;
        }

        /// <summary>
        /// Fills the unloaded properties of the supplied <paramref name="knowledgeEntryUsefulness" /> based
        /// on the properties specified by its associated <see cref="KnowledgeEntryUsefulnessLoadSpan" />.
        /// </summary>
        /// <param name="knowledgeEntryUsefulness">The knowledgeEntryUsefulness to fill.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="knowledgeEntryUsefulness " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="knowledgeEntryUsefulness "/>.LoadSpan is dirty.
        /// </exception>
        internal static void Fill(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
        {
            ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

            // When the span asks for no properties, nothing is read.
            if (knowledgeEntryUsefulness.LoadSpan.LoadProperties)
            {
                using (KnowledgeEntryUsefulnessProvider provider = new KnowledgeEntryUsefulnessProvider())
                {
                    provider.Fill(knowledgeEntryUsefulness);
                }
            }
        }

        /// <summary>
        /// Saves the supplied <paramref name="knowledgeEntryUsefulness" /> to the underlying data store.
        /// </summary>
        /// <param name="knowledgeEntryUsefulness">The knowledgeEntryUsefulness to save.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="knowledgeEntryUsefulness " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="knowledgeEntryUsefulness "/>.LoadSpan is dirty.
        /// </exception>
        public static void Save(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
        {
            ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness", false);

            if (!knowledgeEntryUsefulness.LoadSpan.IsDirty)
            {
                return;
            }

            // A new usefulness record must have its knowledge entry assigned. An existing one may
            // keep the stored entry.
            if (knowledgeEntryUsefulness.IsNew && knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "KnowledgeEntry");
            }
            // An assigned entry must be non-null and already stored (IsNew false). The audit row
            // below carries only its Identifier.
            if (knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
            {
                if (knowledgeEntryUsefulness.KnowledgeEntry == null)
                {
                    throw new ArgumentNullException("knowledgeEntryUsefulness.KnowledgeEntry", "The parameter cannot be null.");
                }
                if (knowledgeEntryUsefulness.KnowledgeEntry.IsNew == true)
                {
                    throw new ArgumentOutOfRangeException("knowledgeEntryUsefulness.KnowledgeEntry", knowledgeEntryUsefulness.KnowledgeEntry, "The value is not valid.");
                }
            }          
            try
            {
                // The audit row is built before BeginTransaction. Only the provider write and the
                // audit save run inside the transaction.
                KnowledgeEntryAuditHistory enteredHistory = new KnowledgeEntryAuditHistory(0, new KnowledgeEntryAuditHistoryLoadSpan(true));
                enteredHistory.CreatedDate = DateTime.Now;
                enteredHistory.Entry = AuditService.Audit(knowledgeEntryUsefulness);
                // The owner is requested with only DisplayName loaded.
                var supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
                supportRepresentativeLoadSpan.DisplayName.Load = true;
                enteredHistory.KnowledgeEntry = new KnowledgeEntry(knowledgeEntryUsefulness.KnowledgeEntry.Identifier);
                // Any failure while resolving the current representative falls back to an empty
                // SupportRepresentative. Resolving the owner therefore never stops the save.
                try
                {
                    enteredHistory.Owner = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier,
                                                                     supportRepresentativeLoadSpan);
                }
                catch
                {
                    enteredHistory.Owner = new SupportRepresentative();
                }

                // The usefulness row and its audit history commit together, so a failure in either
                // write rolls back both.
                TransactionManager.BeginTransaction();

                using (KnowledgeEntryUsefulnessProvider provider = new KnowledgeEntryUsefulnessProvider())
                {
                    if (knowledgeEntryUsefulness.IsNew)
                    {
                        provider.Insert(knowledgeEntryUsefulness);
                    }
                    else
                    {
                        provider.Update(knowledgeEntryUsefulness);
                    }

                    KnowledgeEntryAuditHistoryService.Save(enteredHistory);
                }
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The InTransaction check covers failures that happen before BeginTransaction,
                // such as building the audit row, when there is nothing to roll back. throw;
                // rethrows with the original stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }

            // This runs only after Commit. A rolled-back save leaves the dirty statuses in place.
            UpdateDirtyLoadSpanStatuses(knowledgeEntryUsefulness.LoadSpan);
        }

        /// <summary>
        /// Deletes the record for the supplied <paramref name="knowledgeEntryUsefulness" /> from the underlying data store.
        /// </summary>
        /// <param name="knowledgeEntryUsefulness">The knowledgeEntryUsefulness to delete.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="knowledgeEntryUsefulness" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="knowledgeEntryUsefulness" /> is marked as new.
        /// </exception>
        public static void Delete(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
        {
            ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

            using (KnowledgeEntryUsefulnessProvider provider = new KnowledgeEntryUsefulnessProvider())
            {
                provider.Delete(knowledgeEntryUsefulness);
            }
        }

        #endregion Public Methods
    }
}
