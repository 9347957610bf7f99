/*
 * Provides API reads, counts and saves for change audit history records. Each read turns the
 * caller's property names into a ChangeAuditHistoryLoadSpan, loads through the audit history
 * service and converts the result to API entities. "Owner."-prefixed names lose that prefix and
 * are sent to BuildSupportRepresentativeLoadSpan to configure the owner's nested span. Saving
 * converts the API entity to its domain form and returns the identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using APIEntity = Fenvolia.cSupport.Api.Entities;
using Entity = Fenvolia.cSupport.Entities;
using Service = Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region ChangeAuditHistory

        public APIEntity.ChangeAuditHistory GetChangeAuditHistory(int identifier, List<string> propertiesToLoad)
        {
            ChangeAuditHistoryLoadSpan span = new ChangeAuditHistoryLoadSpan();
            BuildChangeAuditHistoryLoadSpan(span, propertiesToLoad);
            // The property list controls which span flags are set before the audit record is
            // loaded and cast to the API type.
            return (APIEntity.ChangeAuditHistory)Service.ChangeAuditHistoryService.Get(identifier, span);
        }

        public List<APIEntity.ChangeAuditHistory> GetChangeAuditHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ChangeAuditHistoryLoadSpan span = new ChangeAuditHistoryLoadSpan();
            BuildChangeAuditHistoryLoadSpan(span, propertiesToLoad);
            return ChangeAuditHistoryCollection.ConvertToApiList(Service.ChangeAuditHistoryCollectionService.Get(query, span));
        }

        public int GetChangeAuditHistoryCollectionCount(EntityQuery query)
        {
            // The count takes the query alone, since no fields are loaded.
            return Service.ChangeAuditHistoryCollectionService.GetCount(query);
        }

        public int SaveChangeAuditHistory(APIEntity.ChangeAuditHistory changeAuditHistory)
        {
            // After conversion and Save, the identifier returned is the one held by the domain
            // object.
            Entity.ChangeAuditHistory history = (Entity.ChangeAuditHistory)changeAuditHistory;
            Service.ChangeAuditHistoryService.Save(history);
            return history.Identifier;
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildChangeAuditHistoryLoadSpan(ChangeAuditHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" flags CreatedDate, Entry, ChangeNumber and Owner, and any other flat names are
            // then ignored.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadChangeAuditHistoryProperty(loadspan, "CreatedDate");
                LoadChangeAuditHistoryProperty(loadspan, "Entry");
                LoadChangeAuditHistoryProperty(loadspan, "ChangeNumber");
                LoadChangeAuditHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadChangeAuditHistoryProperty(loadspan, propertyToLoad);
            }

            {
                // Owner paths are collected from the whole list, so ["ALL", "Owner.Name"] loads
                // every flat field and also passes "Name" to the owner span.
                List<string> ownerSpanProps = new List<string>();
                foreach (string prop in propertiesToLoad)
                {
                    if (prop.StartsWith("Owner."))
                        ownerSpanProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                // With no "Owner." paths the owner's nested span is left as it was.
                if (ownerSpanProps.Count > 0)
                    BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerSpanProps);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadChangeAuditHistoryProperty(ChangeAuditHistoryLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive, and unknown names leave the span unchanged.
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
