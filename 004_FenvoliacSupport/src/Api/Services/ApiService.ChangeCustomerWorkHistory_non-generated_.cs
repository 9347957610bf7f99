/*
 * Handles customer work history entries on changes for the API: reading, counting and saving them.
 * Saving escapes angle brackets in the entry and builds a customer-comment notification for the
 * change that carries the same text and date. It then stores the history entry and the
 * notification in one transaction, which is rolled back and rethrown on failure. Reads build a
 * ChangeCustomerWorkHistoryLoadSpan from property names, with "Owner." paths forwarded to
 * BuildSupportRepresentativeLoadSpan.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region ChangeCustomerWorkHistory

        public Api.Entities.ChangeCustomerWorkHistory GetChangeCustomerWorkHistory(int identifier, List<string> propertiesToLoad)
        {
            ChangeCustomerWorkHistoryLoadSpan span = new ChangeCustomerWorkHistoryLoadSpan();
            BuildChangeCustomerWorkHistoryLoadSpan(span, propertiesToLoad);
            // The span built from the property list decides which fields are loaded before the
            // entry is cast to its API form.
            return (Api.Entities.ChangeCustomerWorkHistory)ChangeCustomerWorkHistoryService.Get(identifier, span);
        }

        public List<Api.Entities.ChangeCustomerWorkHistory> GetChangeCustomerWorkHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ChangeCustomerWorkHistoryLoadSpan span = new ChangeCustomerWorkHistoryLoadSpan();
            BuildChangeCustomerWorkHistoryLoadSpan(span, propertiesToLoad);
            return ChangeCustomerWorkHistoryCollection.ConvertToApiList(ChangeCustomerWorkHistoryCollectionService.Get(query, span));
        }

        public int GetChangeCustomerWorkHistoryCollectionCount(EntityQuery query)
        {
            // Only the number of matching entries is returned, so no span is built.
            return ChangeCustomerWorkHistoryCollectionService.GetCount(query);
        }

        /// <summary>
        /// Saves the entry with its markup escaped and records a customer comment notification for the change.
        /// </summary>
        public void SaveChangeCustomerWorkHistory(Api.Entities.ChangeCustomerWorkHistory changeCustomerWorkHistory)
        {
            // Entry must not be null, because it is escaped and trimmed right after this
            // conversion.
            cSupport.Entities.ChangeCustomerWorkHistory history = (cSupport.Entities.ChangeCustomerWorkHistory)changeCustomerWorkHistory;
            // Angle brackets are escaped before trimming. For example, " <b>hi</b> " becomes
            // "&lt;b&gt;hi&lt;/b&gt;".
            history.Entry = history.Entry.Replace("<", "&lt;").Replace(">", "&gt;").Trim();

            ChangeNotificationService changeNotificationService = new ChangeNotificationService();
            // The notification is requested for a Change built from the identifier alone and for
            // the customer-comment-added event, and the entry's date and escaped text are copied
            // onto it.
            cSupport.Entities.ChangeNotification notification = changeNotificationService.GetNotification(
                new cSupport.Entities.Change(changeCustomerWorkHistory.ChangeIdentifier),
                cSupport.Entities.ChangeNotificationEvent.ChangeCustomerCommentAdded);
            notification.DateCreated = history.CreatedDate;
            notification.Message = history.Entry;

            try
            {
                // The transaction starts inside the try, so a failure here also reaches the catch,
                // where InTransaction decides whether there is anything to roll back.
                TransactionManager.BeginTransaction();
                ChangeCustomerWorkHistoryService.Save(history);
                // Saved in the same transaction as the history entry, so both are committed
                // together or rolled back together.
                ChangeNotificationService.Save(notification);
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);

                // Rethrowing after the rollback passes the original failure on to the caller.
                throw;
            }
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildChangeCustomerWorkHistoryLoadSpan(ChangeCustomerWorkHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" flags CreatedDate, Entry, ChangeNumber and Owner and skips the per-name loop.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadChangeCustomerWorkHistoryProperty(loadspan, "CreatedDate");
                LoadChangeCustomerWorkHistoryProperty(loadspan, "Entry");
                LoadChangeCustomerWorkHistoryProperty(loadspan, "ChangeNumber");
                LoadChangeCustomerWorkHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadChangeCustomerWorkHistoryProperty(loadspan, propertyToLoad);
            }

            {
                // For example "Owner.Name" becomes "Name" for the owner's span; these paths are
                // gathered even when "ALL" is present.
                List<string> ownerSpanProps = new List<string>();
                foreach (string prop in propertiesToLoad)
                {
                    if (prop.StartsWith("Owner."))
                        ownerSpanProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                if (ownerSpanProps.Count > 0)
                    BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerSpanProps);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadChangeCustomerWorkHistoryProperty(ChangeCustomerWorkHistoryLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive; dotted or unknown names are ignored here.
            switch (propertyToLoad)
            {
                case "CreatedDate":
                    loadspan.CreatedDate.Load = true;
                    break;
                case "Entry":
                    loadspan.Entry.Load = true;
                    break;
                case "ChangeNumber":
                    loadspan.ChangeNumber.Load = true;
                    break;
                case "Owner":
                    loadspan.Owner.Load = true;
                    break;
            }
        }

        #endregion
    }
}
