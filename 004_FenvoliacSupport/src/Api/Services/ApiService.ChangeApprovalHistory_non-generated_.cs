/*
 * Provides API access to change approval history records: read one or a queried list, count
 * matches, and save. Reads build a ChangeApprovalHistoryLoadSpan from the caller's property names,
 * call the history service and convert the result to API entities. Names prefixed with "Owner."
 * are handed to BuildSupportRepresentativeLoadSpan to configure the owner's nested span. Saving
 * converts the API entity to the domain type and returns its identifier.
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
        #region ChangeApprovalHistory

        public APIEntity.ChangeApprovalHistory GetChangeApprovalHistory(int identifier, List<string> propertiesToLoad)
        {
            ChangeApprovalHistoryLoadSpan span = new ChangeApprovalHistoryLoadSpan();
            BuildChangeApprovalHistoryLoadSpan(span, propertiesToLoad);
            // The built span selects which fields the service loads before the result is cast to
            // the API type.
            return (APIEntity.ChangeApprovalHistory)Service.ChangeApprovalHistoryService.Get(identifier, span);
        }

        public List<APIEntity.ChangeApprovalHistory> GetChangeApprovalHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ChangeApprovalHistoryLoadSpan span = new ChangeApprovalHistoryLoadSpan();
            BuildChangeApprovalHistoryLoadSpan(span, propertiesToLoad);
            return ChangeApprovalHistoryCollection.ConvertToApiList(Service.ChangeApprovalHistoryCollectionService.Get(query, span));
        }

        public int GetChangeApprovalHistoryCollectionCount(EntityQuery query)
        {
            // No span is needed because only the number of records matching the query is returned.
            return Service.ChangeApprovalHistoryCollectionService.GetCount(query);
        }

        public int SaveChangeApprovalHistory(APIEntity.ChangeApprovalHistory changeApprovalHistory)
        {
            // The identifier is read from the converted domain object after Save returns.
            Entity.ChangeApprovalHistory history = (Entity.ChangeApprovalHistory)changeApprovalHistory;
            Service.ChangeApprovalHistoryService.Save(history);
            return history.Identifier;
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildChangeApprovalHistoryLoadSpan(ChangeApprovalHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" flags CreatedDate, Entry and Owner and skips the per-name loop; nested owner
            // paths are still handled below.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadChangeApprovalHistoryProperty(loadspan, "CreatedDate");
                LoadChangeApprovalHistoryProperty(loadspan, "Entry");
                LoadChangeApprovalHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadChangeApprovalHistoryProperty(loadspan, propertyToLoad);
            }

            {
                // For example "Owner.Name" adds "Name" to the owner list, while "Owner.Group.Name"
                // adds "Group.Name", since only the text after the first dot is passed on.
                List<string> ownerSpanProps = new List<string>();
                foreach (string prop in propertiesToLoad)
                {
                    if (prop.StartsWith("Owner."))
                        ownerSpanProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                // The representative span builder is called only when at least one owner path was
                // given.
                if (ownerSpanProps.Count > 0)
                    BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerSpanProps);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadChangeApprovalHistoryProperty(ChangeApprovalHistoryLoadSpan loadspan, string propertyToLoad)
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
                case "Owner":
                    loadspan.Owner.Load = true;
                    break;
            }
        }

        #endregion
    }
}
