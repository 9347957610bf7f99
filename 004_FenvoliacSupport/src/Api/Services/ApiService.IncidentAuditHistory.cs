/*
 * Reads and writes incident audit history entries. The two Get methods build an
 * IncidentAuditHistoryLoadSpan from the requested property names and pass it to the core service.
 * The single result is cast to the API type, and a collection is converted to API objects. The
 * count method takes only the query, since it loads no properties. SaveIncidentAuditHistory does
 * not use those services and writes straight through the history data proxy.
 * BuildIncidentAuditHistoryLoadSpan follows the same plain-then-dotted scheme as the incident
 * builder, with Owner as the only nested entity.
 */
#region namespaces

using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        public IncidentAuditHistory GetIncidentAuditHistory(int identifier, List<string> propertiesToLoad)
        {
            IncidentAuditHistoryLoadSpan loadspan = new IncidentAuditHistoryLoadSpan();
            BuildIncidentAuditHistoryLoadSpan(loadspan, propertiesToLoad);
            return (IncidentAuditHistory)Fenvolia.cSupport.Services.IncidentAuditHistoryService.Get(identifier, loadspan);
        }

        public List<IncidentAuditHistory> GetIncidentAuditHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            IncidentAuditHistoryLoadSpan loadspan = new IncidentAuditHistoryLoadSpan();
            BuildIncidentAuditHistoryLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.IncidentAuditHistoryCollection.ConvertToApiList(Fenvolia.cSupport.Services.IncidentAuditHistoryCollectionService.Get(query, loadspan));
        }

        /// <summary>
        /// Counts the matches for the query without building any span.
        /// </summary>
        public int GetIncidentAuditHistoryCollectionCount(EntityQuery query)
        {
            return Fenvolia.cSupport.Services.IncidentAuditHistoryCollectionService.GetCount(query);
        }

        /// <summary>
        /// This method saves an history object for an incident
        /// </summary>
        /// <param name="incidentAuditHistory"></param>
        public void SaveIncidentAuditHistory(IncidentAuditHistory incidentAuditHistory)
        {
            // The API entity is copied field by field into the proxy's data object. Owner must be
            // non-null, because its Identifier becomes the RepID.
            Fenvolia.cSupport.Data.Proxy.HistoryEntryData data = new Fenvolia.cSupport.Data.Proxy.HistoryEntryData();

            // map the api entity object properties into the data proxy
            data.DateCreated = incidentAuditHistory.CreatedDate;
            data.Entry = incidentAuditHistory.Entry;
            data.RepID = incidentAuditHistory.Owner.Identifier;
            data.IncidentNumber = incidentAuditHistory.IncidentNumber;
            // Every entry saved here is marked non-editable, whatever the input.
            data.IsEditable = false;

            // The proxy is created for each call and disposed by the using block right after the
            // save, which files the entry under the IncidentAudit history type.
            using (Fenvolia.cSupport.Data.Proxy.HistoryProxyService incidentAuditHistoryService = new Fenvolia.cSupport.Data.Proxy.HistoryProxyService())
            {
                incidentAuditHistoryService.SaveEntryToHistory(Fenvolia.cSupport.Data.Proxy.HistoryTypes.IncidentAudit, data);
            }

        }

        public void BuildIncidentAuditHistoryLoadSpan(IncidentAuditHistoryLoadSpan loadspan,
            List<string> propertiesToLoad)
        {
            // "ALL" sets the four top-level flags; nested owner properties still come only from
            // "Owner."-prefixed entries.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadIncidentAuditHistoryProperty(loadspan, "CreatedDate");
                LoadIncidentAuditHistoryProperty(loadspan, "Entry");
                LoadIncidentAuditHistoryProperty(loadspan, "IncidentNumber");
                LoadIncidentAuditHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadIncidentAuditHistoryProperty(loadspan, propertyToLoad);
                }
            }


            List<string> ownerProperties = new List<string>();

            foreach (string propertyToLoad in propertiesToLoad)
            {
                if (propertyToLoad.StartsWith("Owner."))
                {
                    // For example, "Owner.Name" adds "Name"; a plain "Owner" sets only the
                    // top-level flag above.
                    ownerProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
            }

            if (ownerProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProperties);
            }

        }

        /// <summary>
        /// Unknown names, dotted ones included, match no case and are ignored.
        /// </summary>
        private void LoadIncidentAuditHistoryProperty(IncidentAuditHistoryLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "CreatedDate": loadspan.CreatedDate.Load = true;
                    break;
                case "Entry": loadspan.Entry.Load = true;
                    break;
                case "IncidentNumber": loadspan.IncidentNumber.Load = true;
                    break;
                case "Owner": loadspan.Owner.Load = true;
                    break;
            }
        }

    }
}
