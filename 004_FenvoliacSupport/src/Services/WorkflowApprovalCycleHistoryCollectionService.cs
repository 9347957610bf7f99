/*
 * Reads workflow approval cycle history collections and their counts. Each call uses its own
 * WorkflowApprovalCycleHistoryCollectionProvider and disposes it on return. Get checks its load
 * span first, and its query overload also refuses null. The count overloads send their query, null
 * included, straight to the provider.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class WorkflowApprovalCycleHistoryCollectionService : ServiceBase
    {
        #region Constructors

        private WorkflowApprovalCycleHistoryCollectionService() { }

        #endregion

        #region Get Methods

        public static WorkflowApprovalCycleHistoryCollection Get(WorkflowApprovalCycleHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowApprovalCycleHistoryCollectionProvider provider = new WorkflowApprovalCycleHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// The null query check comes before the load span check, so the query is reported first.
        /// </summary>
        public static WorkflowApprovalCycleHistoryCollection Get(EntityQuery query, WorkflowApprovalCycleHistoryLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowApprovalCycleHistoryCollectionProvider provider = new WorkflowApprovalCycleHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
        public static int GetCount()
        {
            // Delegates with a null query; nothing here rejects null, so the provider's count
            // decides what an absent query means.
            return WorkflowApprovalCycleHistoryCollectionService.GetCount(null);
        }

        public static int GetCount(EntityQuery query)
        {
            using (WorkflowApprovalCycleHistoryCollectionProvider provider = new WorkflowApprovalCycleHistoryCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
        #endregion
    }
         
}
