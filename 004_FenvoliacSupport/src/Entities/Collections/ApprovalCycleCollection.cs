/*
 * Holds approval cycle entities as an EntityList and converts between it and plain lists of the
 * API's ApprovalCycle type. Each element goes through an explicit cast, and list order is kept. A
 * null input list fails in the foreach, while an empty one gives an empty result.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ApprovalCycleCollection : EntityList<ApprovalCycle, ApprovalCycleLoadSpan>
    {
        /// <summary>
        /// Initializes a new instance of the ApprovalCycleCollection class.
        /// 
        /// </summary>
        public ApprovalCycleCollection()
        {
        }

        public static ApprovalCycleCollection ConvertFromApiList(List<Fenvolia.cSupport.Api.Entities.ApprovalCycle> apiApprovalCycleList)
        {
            ApprovalCycleCollection coll = new ApprovalCycleCollection();

            foreach (Fenvolia.cSupport.Api.Entities.ApprovalCycle apiApprovalCycle in apiApprovalCycleList)
            {
                // The cast uses ApprovalCycle's explicit operator, so approvers are not carried
                // over and each entity gets a load span built with false.
                coll.Add((ApprovalCycle)apiApprovalCycle);
            }

            return coll;
        }

        public static List<Fenvolia.cSupport.Api.Entities.ApprovalCycle> ConvertToApiList(ApprovalCycleCollection ApprovalCycleCollection)
        {
            List<Fenvolia.cSupport.Api.Entities.ApprovalCycle> apiApprovalCycleList = new List<Fenvolia.cSupport.Api.Entities.ApprovalCycle>();

            foreach (ApprovalCycle approvalCycle in ApprovalCycleCollection)
            {
                // Converts each entity back through an explicit conversion to the API type, one
                // element per entity in collection order.
                apiApprovalCycleList.Add((Fenvolia.cSupport.Api.Entities.ApprovalCycle)approvalCycle);
            }

            return apiApprovalCycleList;
        }
    }
}
