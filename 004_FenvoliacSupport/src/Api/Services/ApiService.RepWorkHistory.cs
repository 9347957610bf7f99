/*
 * Fetches rep work history entries singly, by query, or as a count, and each fetch first builds a
 * RepWorkHistoryLoadSpan from the requested property names. Both the API and the core entity
 * namespaces are imported, and the RepWorkHistory alias makes the bare name mean the API type in
 * this file.
 */
#region namespaces

using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using RepWorkHistory = Fenvolia.cSupport.Api.Entities.RepWorkHistory;

#endregion

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        public RepWorkHistory GetRepWorkHistory(int identifier, List<string> propertiesToLoad)
        {
            RepWorkHistoryLoadSpan loadspan = new RepWorkHistoryLoadSpan();
            BuildRepWorkHistoryLoadSpan(loadspan, propertiesToLoad);
            return (RepWorkHistory)Fenvolia.cSupport.Services.RepWorkHistoryService.Get(identifier, loadspan);
        }

        public List<RepWorkHistory> GetRepWorkHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            RepWorkHistoryLoadSpan loadspan = new RepWorkHistoryLoadSpan();
            BuildRepWorkHistoryLoadSpan(loadspan, propertiesToLoad);
            // The core collection is converted to a list of API objects before it is returned.
            return Fenvolia.cSupport.Entities.Collections.RepWorkHistoryCollection.ConvertToApiList(Fenvolia.cSupport.Services.RepWorkHistoryCollectionService.Get(query, loadspan));
        }

        public int GetRepWorkHistoryCollectionCount(EntityQuery query)
        {
            return Fenvolia.cSupport.Services.RepWorkHistoryCollectionService.GetCount(query);
        }
    }
}
