/*
 * Serves change work-history entries through the API. Reads go through a load span built from
 * requested property names, counts pass the query straight to the collection service, and a save
 * writes the entry and its notifications in one transaction. On save the entry text is escaped and
 * trimmed, and it is replaced by a time-worked summary when empty. When system configuration
 * allows, the entry is also copied into a customer-facing history entry with its own notification.
 * Nested Owner names are handed to the support-representative builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using ChangeWorkHistory = Fenvolia.cSupport.Api.Entities.ChangeWorkHistory;
using Change = Fenvolia.cSupport.Entities.Change;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region GetChangeWorkHistory
        public ChangeWorkHistory GetChangeWorkHistory(int identifier, List<string> propertiesToLoad)
        {
            ChangeWorkHistoryLoadSpan loadspan = new ChangeWorkHistoryLoadSpan();
            this.BuildChangeWorkHistoryLoadSpan(loadspan, propertiesToLoad);

            return (ChangeWorkHistory)ChangeWorkHistoryService.Get(identifier, loadspan);
        }
        #endregion

        #region GetChangeWorkHistoryCollection
        public List<ChangeWorkHistory> GetChangeWorkHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ChangeWorkHistoryLoadSpan loadspan = new ChangeWorkHistoryLoadSpan();
            this.BuildChangeWorkHistoryLoadSpan(loadspan, propertiesToLoad);

            return ChangeWorkHistoryCollection.ConvertToApiList
                (ChangeWorkHistoryCollectionService.Get(query, loadspan));
        }
        #endregion

        #region GetChangeWorkHistoryCollectionCount
        public int GetChangeWorkHistoryCollectionCount(EntityQuery query)
        {
            // No load span is built; only the query decides the count.
            return ChangeWorkHistoryCollectionService.GetCount(query);
        }
        #endregion

        #region SaveChangeWorkHistory
        public void SaveChangeWorkHistory(ChangeWorkHistory changeWorkHistory)
        {
            // needed for the other calls within this operation.
            Fenvolia.cSupport.Entities.ChangeWorkHistory buisObj = (Fenvolia.cSupport.Entities.ChangeWorkHistory)changeWorkHistory;
            // Angle brackets are escaped before anything else reads Entry, so both notifications
            // and the customer copy receive the escaped text. Trimming afterwards means input made
            // only of whitespace counts as empty below. A null Entry throws here.
            buisObj.Entry = buisObj.Entry.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
            bool hasChange_CustomerWorkHistoryInfo = false;

            if (String.IsNullOrEmpty(buisObj.Entry))
            {
                // An empty entry becomes a summary of TimeWorked, read as minutes with integer
                // division: a value of 135 gives "- Recorded 2 hour(s) and 15 minute(s) of time
                // worked." Generated entries never produce a customer copy, because that flag is
                // set only in the else branch.
                buisObj.Entry = String.Format("- Recorded {0} hour(s) and {1} minute(s) of time worked.", (buisObj.TimeWorked / 60).ToString(), (buisObj.TimeWorked % 60).ToString());
            }
            else
            {
                // A customer copy is made only when customer work history is enabled and
                // IncludeWorkHistoryNotes is exactly 1; any other value keeps the entry internal.
                if (SysConfig.Change.IncludeCustomerWorkHistory && SysConfig.Change.IncludeWorkHistoryNotes == 1)
                {
                    hasChange_CustomerWorkHistoryInfo = true;
                }
            }

            ChangeNotificationService notificationService = new ChangeNotificationService();
            //SERVER
            ChangeNotification notificationItem = notificationService.GetNotification(new Change(changeWorkHistory.ChangeIdentifier), ChangeNotificationEvent.ChangeWorkHistoryUpdated);
            notificationItem.DateCreated = buisObj.CreatedDate;
            notificationItem.Message = buisObj.Entry;

            Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory customerWorkHistoryEntry = null;
            ChangeNotification customerNotificationItem = null;
            //CUSTOMER
            #region CUSTOMER NOTIFICATION
            if (hasChange_CustomerWorkHistoryInfo)
            {
                // The customer entry copies the date, text, change number, owner and time worked.
                // Its owner is a new SupportRepresentative built from the identifier alone, not
                // the loaded owner object.
                customerWorkHistoryEntry = new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory();
                customerWorkHistoryEntry.CreatedDate = buisObj.CreatedDate;
                customerWorkHistoryEntry.Entry = buisObj.Entry;
                customerWorkHistoryEntry.ChangeNumber = buisObj.ChangeNumber;
                customerWorkHistoryEntry.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(buisObj.Owner.Identifier);
                customerWorkHistoryEntry.TimeWorked = buisObj.TimeWorked;

                customerNotificationItem = notificationService.GetNotification(new Change(changeWorkHistory.ChangeIdentifier), ChangeNotificationEvent.CustomerWorkHistoryAdded);
                customerNotificationItem.DateCreated = buisObj.CreatedDate;
                customerNotificationItem.Message = buisObj.Entry;
            }
            #endregion
            try
            {
                // Every save below joins one transaction, so the history entry, its notification
                // and any customer copy with its notification are committed together or not at
                // all. The history entry is saved first.
                TransactionManager.BeginTransaction();
                ChangeWorkHistoryService.Save(buisObj);
                ChangeNotificationService.Save(notificationItem);
                if (hasChange_CustomerWorkHistoryInfo)
                {
                    ChangeCustomerWorkHistoryService.Save(customerWorkHistoryEntry);
                    ChangeNotificationService.Save(customerNotificationItem);
                }
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback is attempted only when a transaction is active, since the failure may
                // have come from BeginTransaction itself. The bare throw rethrows the original
                // exception with its stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
        }
        #endregion

        #region BuildChangeWorkHistoryLoadSpan
        public void BuildChangeWorkHistoryLoadSpan(ChangeWorkHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" loads the five direct properties, including the Owner reference. Nested
            // "Owner." names are still handled by the pass below whether or not "ALL" is present.
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadChangeWorkHistoryProperty(loadspan, "CreatedDate");
                this.LoadChangeWorkHistoryProperty(loadspan, "Entry");
                this.LoadChangeWorkHistoryProperty(loadspan, "ChangeNumber");
                this.LoadChangeWorkHistoryProperty(loadspan, "TimeWorked");
                this.LoadChangeWorkHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string p in propertiesToLoad)
                {
                    this.LoadChangeWorkHistoryProperty(loadspan, p);
                }
            }

            List<string> ownerProperties = new List<string>();

            // Each "Owner." name loses everything up to its first dot, so "Owner.Group.Name"
            // becomes "Group.Name", which the representative builder can split again. That builder
            // runs only when at least one such name exists; otherwise the Owner span keeps its
            // defaults apart from its Load flag.
            foreach (string p in propertiesToLoad)
            {
                if (p.StartsWith("Owner."))
                {
                    ownerProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
            }

            if (ownerProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProperties);
            }

        }
        #endregion

        #region LoadChangeWorkHistoryProperty
        private void LoadChangeWorkHistoryProperty(ChangeWorkHistoryLoadSpan loadspan, String propertyToLoad)
        {
            // Only exact, case-sensitive matches count. Dotted names such as "Owner.Name" fall
            // through here and are picked up by the prefix pass in BuildChangeWorkHistoryLoadSpan.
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
                case "TimeWorked":
                    loadspan.TimeWorked.Load = true;
                    break;
                case "Owner":
                    loadspan.Owner.Load = true;
                    break;
            }
        }
        #endregion
    }
}
