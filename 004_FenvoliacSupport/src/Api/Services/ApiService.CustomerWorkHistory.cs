/*
 * Reads and writes customer work history entries through the API. Reads build a
 * CustomerWorkHistoryLoadSpan from the caller's property names, hand it to the domain services,
 * and cast or convert the results to API types. Saving copies the API entry into a
 * HistoryEntryData and prepares a create-work-history incident notification carrying the same
 * text. It then writes both inside one transaction, so a failure in either write rolls the
 * transaction back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region Customer Work History
        /// <summary>
        /// Get Customer Work History By Identifier
        /// </summary>
        /// <param name="identifier">Identifier of Customer Work History</param>
        /// <param name="propertiesToLoad">Propeties that need to be loaded</param>
        /// <returns>Customer Work History</returns>
        public Fenvolia.cSupport.Api.Entities.CustomerWorkHistory GetCustomerWorkHistory(int identifier, List<string> propertiesToLoad)
        {
            // An empty propertiesToLoad list flags nothing on the span before the lookup.
            var loadspan = new CustomerWorkHistoryLoadSpan();
            BuildCustomerWorkHistoryLoadSpan(loadspan, propertiesToLoad);
            return (Fenvolia.cSupport.Api.Entities.CustomerWorkHistory)CustomerWorkHistoryService.Get(identifier, loadspan);
        }
        /// <summary>
        /// Get Customer Work History Collection
        /// </summary>
        /// <param name="query">Entity Query</param>
        /// <param name="propertiesToLoad">Properties that need to be loaded</param>
        /// <returns>List of Customer Work Histories</returns>
        public List<Fenvolia.cSupport.Api.Entities.CustomerWorkHistory> GetCustomerWorkHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            var loadspan = new CustomerWorkHistoryLoadSpan();
            BuildCustomerWorkHistoryLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.CustomerWorkHistoryCollection.ConvertToApiList(CustomerWorkHistoryCollectionService.Get(query, loadspan));
        }
        /// <summary>
        /// Get Customer WorkHistory Collection Count
        /// </summary>
        /// <param name="query">Query</param>
        /// <returns>Query Count</returns>
        public int GetCustomerWorkHistoryCollectionCount(EntityQuery query)
        {
            // Only the query is used; no load span is needed to count matching entries.
            return CustomerWorkHistoryCollectionService.GetCount(query);
        }

        /// <summary>
        /// Save Customer Work History
        /// </summary>
        /// <param name="customerWorkHistory">Customer Work History to be Saved</param>
        public void SaveCustomerWorkHistory(Fenvolia.cSupport.Api.Entities.CustomerWorkHistory customerWorkHistory)
        {
            var history = new HistoryEntryData();
            history.DateCreated = customerWorkHistory.CreatedDate;
            // Angle brackets are escaped before trimming. For example, " <b>x</b> " becomes
            // "&lt;b&gt;x&lt;/b&gt;". The notification message below reuses this escaped text.
            history.Entry = customerWorkHistory.Entry.Replace("<", "&lt;").Replace(">", "&gt;").Trim();;
            // Owner must not be null, or reading its Identifier throws NullReferenceException
            // before any transaction starts. Entry likewise must not be null for the Replace calls
            // above.
            history.RepID = customerWorkHistory.Owner.Identifier;
            history.IncidentNumber = customerWorkHistory.IncidentNumber;
            history.IsEditable = false;

            IncidentNotificationService notificationService = new IncidentNotificationService();
            // The notification is fetched and filled before the transaction opens, for the
            // incident given by IncidentIdentifier. The history entry uses IncidentNumber instead,
            // so the caller supplies the two fields separately.
            IncidentNotification notification =
                notificationService.GetNotification(new Fenvolia.cSupport.Entities.Incident(customerWorkHistory.IncidentIdentifier), IncidentNotifcationEvent.CreateWorkHistory);
            notification.Message = history.Entry;

            try
            {
                // Open a transaction
                TransactionManager.BeginTransaction();

                // The history entry is saved before the notification is added, and each proxy is
                // disposed by its using block before the commit.
                using (var proxy = new Fenvolia.cSupport.Data.Proxy.HistoryProxyService())
                {
                    proxy.SaveEntryToHistory(HistoryTypes.IncidentCustomer, history);
                }

                using (var proxy = new IncidentNotificationProxyService())
                {
                    proxy.AddNotification(notification);
                }

                //Commit our work
                TransactionManager.ActiveTransaction.Commit();
            }

            catch (Exception ex)
            {
                // Rollback the transaction
                if (TransactionManager.InTransaction)
                {
                    // Rollback runs only when a transaction is active, so an exception thrown by
                    // BeginTransaction itself is not followed by a rollback attempt.
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }
        /// <summary>
        /// Build Customer Work History LoadSpan
        /// </summary>
        /// <param name="loadspan">Customer Work History loadspan</param>
        /// <param name="propertiesToLoad">List of properties to load</param>
        public void BuildCustomerWorkHistoryLoadSpan(CustomerWorkHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // The "ALL" check is exact and case-sensitive. When it is present, the four simple
            // properties are flagged and other plain names are not consulted, but "Owner." entries
            // are still handled by the loop below.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadCustomerWorkHistoryProperty(loadspan, "CreatedDate");
                LoadCustomerWorkHistoryProperty(loadspan, "Entry");
                LoadCustomerWorkHistoryProperty(loadspan, "IncidentNumber");
                LoadCustomerWorkHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadCustomerWorkHistoryProperty(loadspan, propertyToLoad);
                }
            }

            //"Owner"
            List<string> ownerProps = new List<string>();
            foreach (var prop in propertiesToLoad)
            {
                // A request like "Owner.FirstName" yields "FirstName". Because only the first dot
                // is cut, "Owner.DefaultGroup.Name" yields "DefaultGroup.Name", which leaves
                // deeper paths to the representative span builder.
                if (prop.StartsWith("Owner."))
                {
                    ownerProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
            }
            // The nested builder runs only when at least one "Owner." entry exists. Plain "Owner"
            // or "ALL" alone leaves the owner's own span as it was built.
            if (ownerProps.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProps);
            }
        }
        #endregion Customer Work History
        #region Private Support Methods

        private void LoadCustomerWorkHistoryProperty(CustomerWorkHistoryLoadSpan loadspan, string propertyToLoad)
        {
            // Unknown or dotted names match no case and are ignored, so "Owner." entries passed
            // here by the loop above have no effect at this step.
            switch (propertyToLoad)
            {
                case "CreatedDate": loadspan.CreatedDate.Load = true; break;
                case "Entry": loadspan.Entry.Load = true; break;
                case "IncidentNumber": loadspan.IncidentNumber.Load = true; break;
                case "Owner": loadspan.Owner.Load = true; break;
            }
        }
        #endregion Private Support Methods
    }
}
