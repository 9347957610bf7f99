/*
 * Exposes approval cycles through the API: a single read by identifier, a queried list, a count
 * and a save. Both reads first turn the caller's property-name list into an ApprovalCycleLoadSpan
 * with BuildApprovalCycleLoadSpan. They then call the data service with that span and convert the
 * domain result to API entities. Saving goes the other way, converting the API entity to the
 * domain type before the service stores it.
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
        #region ApprovalCycle

        /// <summary>
        /// The span built from propertiesToLoad decides which fields the service is asked to load;
        /// for example ["Name"] sets only the Name flag.
        /// </summary>
        public APIEntity.ApprovalCycle GetApprovalCycle(int identifier, List<string> propertiesToLoad)
        {
            ApprovalCycleLoadSpan span = new ApprovalCycleLoadSpan();
            BuildApprovalCycleLoadSpan(span, propertiesToLoad);
            return (APIEntity.ApprovalCycle)Service.ApprovalCycleService.Get(identifier, span);
        }

        public List<APIEntity.ApprovalCycle> GetApprovalCycleCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ApprovalCycleLoadSpan span = new ApprovalCycleLoadSpan();
            BuildApprovalCycleLoadSpan(span, propertiesToLoad);
            // The domain collection returned for the query is converted into a list of API
            // entities.
            return ApprovalCycleCollection.ConvertToApiList(Service.ApprovalCycleCollectionService.Get(query, span));
        }

        public int GetApprovalCycleCollectionCount(EntityQuery query)
        {
            // Takes no property list because only the number of records matching the query is
            // returned.
            return Service.ApprovalCycleCollectionService.GetCount(query);
        }

        public int SaveApprovalCycle(APIEntity.ApprovalCycle approvalCycle)
        {
            // The API entity is converted to the domain type, and the identifier is read from that
            // converted object after Save returns.
            Entity.ApprovalCycle approvalCycle_ = (Entity.ApprovalCycle)approvalCycle;
            Service.ApprovalCycleService.Save(approvalCycle_);
            return approvalCycle_.Identifier;
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildApprovalCycleLoadSpan(ApprovalCycleLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" sets all five flags and ignores any other names in the list.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadApprovalCycleProperty(loadspan, "Name");
                LoadApprovalCycleProperty(loadspan, "Description");
                LoadApprovalCycleProperty(loadspan, "NumberOfVerdictsToApprove");
                LoadApprovalCycleProperty(loadspan, "NumberOfVerdictsToDecline");
                LoadApprovalCycleProperty(loadspan, "NotificationOrderType");
            }
            else
            {
                // Each name goes through LoadApprovalCycleProperty; this span has no nested parts,
                // so dotted names have no effect.
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadApprovalCycleProperty(loadspan, propertyToLoad);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadApprovalCycleProperty(ApprovalCycleLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive, and unknown names are ignored.
            switch (propertyToLoad)
            {
                case "Name":
                    loadspan.Name.Load = true;
                    break;
                case "Description":
                    loadspan.Description.Load = true;
                    break;
                case "NumberOfVerdictsToApprove":
                    loadspan.NumberOfVerdictsToApprove.Load = true;
                    break;
                case "NumberOfVerdictsToDecline":
                    loadspan.NumberOfVerdictsToDecline.Load = true;
                    break;
                case "NotificationOrderType":
                    loadspan.NotificationOrderType.Load = true;
                    break;
            }
        }

        #endregion
    }
}
