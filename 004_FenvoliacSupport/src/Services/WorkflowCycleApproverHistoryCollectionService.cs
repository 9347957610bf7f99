/*
 * Reads workflow cycle approver history collections and their counts, opening a
 * WorkflowCycleApproverHistoryCollectionProvider per call and disposing it on return, so nothing
 * persists between calls. Get validates its load span, and the query overload also refuses a null
 * query. The count overloads take no span and forward the query without a check.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class WorkflowCycleApproverHistoryCollectionService : ServiceBase
    {
        #region Constructors

        private WorkflowCycleApproverHistoryCollectionService() { }

        #endregion

        #region Get Methods

        public static WorkflowCycleApproverHistoryCollection Get(WorkflowCycleApproverHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowCycleApproverHistoryCollectionProvider provider = new WorkflowCycleApproverHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// The query must be non-null and is checked before the load span; the provider receives
        /// both unchanged.
        /// </summary>
        public static WorkflowCycleApproverHistoryCollection Get(EntityQuery query, WorkflowCycleApproverHistoryLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowCycleApproverHistoryCollectionProvider provider = new WorkflowCycleApproverHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
        public static int GetCount()
        {
            // Calls the query overload with null; the provider's count handles the missing query,
            // since no check runs here.
            return WorkflowCycleApproverHistoryCollectionService.GetCount(null);
        }

        public static int GetCount(EntityQuery query)
        {
            using (WorkflowCycleApproverHistoryCollectionProvider provider = new WorkflowCycleApproverHistoryCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
        #endregion
    }
}
