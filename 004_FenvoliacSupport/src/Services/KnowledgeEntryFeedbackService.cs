using System;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains members for retrieving, saving, and deleting KnowledgeEntryFeedback entities.
    /// </summary>
    public class KnowledgeEntryFeedbackService : ServiceBase
    {
        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private KnowledgeEntryFeedbackService() { }

        #region Get Methods

        /// <summary>
        /// Returns a KnowledgeEntryFeedback entity based on its key properties.
        /// </summary>
        /// <param name="identifier">The unique identifier of the KnowledgeEntryFeedback to return.</param>
        /// <param name="loadSpan">An object defining the properties to load in the returned KnowledgeEntryFeedback entity.</param>
        /// <returns>A KnowledgeEntryFeedback entity.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static KnowledgeEntryFeedback Get(int identifier, KnowledgeEntryFeedbackLoadSpan loadSpan)
        {
            // validate parameters
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // initialize the return value
            KnowledgeEntryFeedback knowledgeEntryFeedback = null;

            // get the knowledge entry feedback from the provider
            using (KnowledgeEntryFeedbackProvider provider = new KnowledgeEntryFeedbackProvider())
            {
                knowledgeEntryFeedback = provider.Get(identifier, loadSpan);
            }

            // fill the properties of loaded related entities where requested
            if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State == LoadSpanState.Loaded && !knowledgeEntryFeedback.KnowledgeEntry.IsNew && knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.LoadProperties)
                KnowledgeEntryService.Fill(knowledgeEntryFeedback.KnowledgeEntry);
            if (knowledgeEntryFeedback.LoadSpan.Customer.State == LoadSpanState.Loaded && !knowledgeEntryFeedback.Customer.IsNew && knowledgeEntryFeedback.LoadSpan.Customer.LoadProperties)
                CustomerService.Fill(knowledgeEntryFeedback.Customer);
            if (knowledgeEntryFeedback.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded && !knowledgeEntryFeedback.SupportRepresentative.IsNew && knowledgeEntryFeedback.LoadSpan.SupportRepresentative.LoadProperties)
                SupportRepresentativeService.Fill(knowledgeEntryFeedback.SupportRepresentative);

            // return the knowledge entry feedback
            return knowledgeEntryFeedback;
        }

        internal static void Fill(KnowledgeEntryFeedback knowledgeEntryFeedback)
        {
            // validate parameters
            ServiceBase.ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");

            // get the knowledge entry feedback from the provider
            if (knowledgeEntryFeedback.LoadSpan.LoadProperties)
            {
                using (KnowledgeEntryFeedbackProvider provider = new KnowledgeEntryFeedbackProvider())
                {
                    provider.Fill(knowledgeEntryFeedback);
                }
            }
        }

        #endregion

        #region Save Methods

        /// <summary>
        /// Saves a KnowledgeEntryFeedback entity.
        /// </summary>
        /// <param name="knowledgeEntryFeedback">The KnowledgeEntryFeedback to save.</param>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when the supplied value exceeded the values allowed.</exception>
        public static void Save(KnowledgeEntryFeedback knowledgeEntryFeedback)
        {
            // validate parameters
            ServiceBase.ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback", false);

            // exit if the entity has not been changed
            if (!knowledgeEntryFeedback.LoadSpan.IsDirty)
                return;
            
            // verify required properties are explicitly assigned a value
            if (knowledgeEntryFeedback.IsNew && knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "KnowledgeEntry");
            if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty && knowledgeEntryFeedback.KnowledgeEntry == null)
                throw new ArgumentNullException("knowledgeEntryFeedback.KnowledgeEntry", "The parameter cannot be null.");
            if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty && knowledgeEntryFeedback.KnowledgeEntry.IsNew)
                throw new ArgumentOutOfRangeException("knowledgeEntryFeedback.KnowledgeEntry", knowledgeEntryFeedback.KnowledgeEntry, "The value is not valid.");

            // Failures while the audit entry is being built occur before BeginTransaction, so the
            // catch below finds no transaction and only rethrows.
            try
            {
                // create a audit history
                KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory(0, new KnowledgeEntryAuditHistoryLoadSpan(true));
                // Local time from DateTime.Now is stored, not UTC.
                knowledgeEntryAuditHistory.CreatedDate = DateTime.Now;
                // The audit text is taken before the save and before the span statuses are
                // updated, so it sees the entity with its pending changes.
                knowledgeEntryAuditHistory.Entry = AuditService.Audit(knowledgeEntryFeedback);

                SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
                // Only the display name is requested for the owner.
                supportRepresentativeLoadSpan.DisplayName.Load = true;

                // The audit entry refers to the knowledge entry only through a new instance built
                // from its Identifier.
                knowledgeEntryAuditHistory.KnowledgeEntry = new KnowledgeEntry(knowledgeEntryFeedback.KnowledgeEntry.Identifier);
                // Any failure reading the current representative is absorbed: the audit entry then
                // gets a new, unsaved SupportRepresentative as owner instead of stopping the save.
                try
                {
                    knowledgeEntryAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, supportRepresentativeLoadSpan);
                }
                catch
                {
                    knowledgeEntryAuditHistory.Owner = new SupportRepresentative();
                }

                // start a new transaction
                Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                // insert or update the knowledge entry feedback
                using (KnowledgeEntryFeedbackProvider provider = new KnowledgeEntryFeedbackProvider())
                {
                    // The feedback write and its audit entry share one transaction, so both are
                    // committed together or both are rolled back.
                    if (knowledgeEntryFeedback.IsNew)
                    {
                        provider.Insert(knowledgeEntryFeedback);
                    }
                    else
                    {
                        provider.Update(knowledgeEntryFeedback);
                    }

                    // create a new audit history
                    KnowledgeEntryAuditHistoryService.Save(knowledgeEntryAuditHistory);
                }
                
                // commit the transaction
                Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

            }
            catch (Exception ex)
            {
                // Rollback is attempted only when a transaction was started; the original
                // exception is passed to it.
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);

                // A bare throw keeps the original stack trace.
                throw;
            }

            // Runs only after the commit; on any failure the entity keeps its dirty state.
            UpdateDirtyLoadSpanStatuses(knowledgeEntryFeedback.LoadSpan);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a KnowledgeEntryFeedback entity.
        /// </summary>
        /// <param name="knowledgeEntryFeedback">The KnowledgeEntryFeedback entity to delete.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Delete(KnowledgeEntryFeedback knowledgeEntryFeedback)
        {
            // validate parameters
            ServiceBase.ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");

            try
            {
                // create a audit history
                KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory(0, new KnowledgeEntryAuditHistoryLoadSpan(true));
                knowledgeEntryAuditHistory.CreatedDate = DateTime.Now;

                // Each audit line starts with a CR LF and "- ". With an empty Entry and Rating 4,
                // the text holds the deletion line, the Author line and a final "- Rating: 4"
                // line.
                StringBuilder deleteEntry = new StringBuilder("\r\n- Feedback entry deleted.");

                deleteEntry.Append(string.Format("\r\n- Author: {0}", knowledgeEntryFeedback.Author));
                // Only an empty string is left out; a null Entry is not equal to string.Empty, so
                // it produces a Comment line with nothing after the label.
                if (knowledgeEntryFeedback.Entry != string.Empty)
                    deleteEntry.Append(string.Format("\r\n- Comment: {0}", knowledgeEntryFeedback.Entry));
                // A Rating of 0 is treated as no rating and left out of the audit text.
                if (knowledgeEntryFeedback.Rating != 0)
                    deleteEntry.Append(string.Format("\r\n- Rating: {0}", knowledgeEntryFeedback.Rating));

                knowledgeEntryAuditHistory.Entry = deleteEntry.ToString();


                SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
                supportRepresentativeLoadSpan.DisplayName.Load = true;

                // The feedback being deleted must carry its KnowledgeEntry, whose Identifier is
                // read here before any transaction starts.
                knowledgeEntryAuditHistory.KnowledgeEntry = new KnowledgeEntry(knowledgeEntryFeedback.KnowledgeEntry.Identifier);
                try
                {
                    knowledgeEntryAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, supportRepresentativeLoadSpan);
                }
                catch
                {
                    // As in Save, a failure reading the current representative leaves an unsaved
                    // SupportRepresentative as owner.
                    knowledgeEntryAuditHistory.Owner = new SupportRepresentative();
                }


                // start a new transaction
                Fenvolia.Data.Access.TransactionManager.BeginTransaction();

                // delete the knowledge entry feedback
                using (KnowledgeEntryFeedbackProvider provider = new KnowledgeEntryFeedbackProvider())
                {
                    // The provider is disposed before the audit entry is saved, but both steps
                    // still run inside the same transaction.
                    provider.Delete(knowledgeEntryFeedback);
                }

                // create a new audit history
                KnowledgeEntryAuditHistoryService.Save(knowledgeEntryAuditHistory);

                // commit the transaction
                Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

            }
            catch (Exception ex)
            {
                // As in Save, rollback happens only if BeginTransaction was reached, and the
                // exception is then rethrown with its stack trace.
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);

                throw;
            }
        }

        #endregion
    }
}
