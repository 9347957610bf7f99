/*
 * Reads workflow approval cycle collections and their counts through a
 * WorkflowApprovalCycleCollectionProvider that is created and disposed on each call, so calls
 * share no state. Get validates the load span, and its query overload also refuses a null query.
 * The count methods take no span.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class WorkflowApprovalCycleCollectionService : ServiceBase
    {
        #region Constructors

        private WorkflowApprovalCycleCollectionService() { }

        #endregion

        #region Get Methods

        public static WorkflowApprovalCycleCollection Get(WorkflowApprovalCycleLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowApprovalCycleCollectionProvider provider = new WorkflowApprovalCycleCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// A null query throws ArgumentNullException before the load span is checked.
        /// </summary>
        public static WorkflowApprovalCycleCollection Get(EntityQuery query, WorkflowApprovalCycleLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowApprovalCycleCollectionProvider provider = new WorkflowApprovalCycleCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
        public static int GetCount()
        {
            // Passes a null query to the count path, which, unlike Get, has no null check; the
            // provider decides what it counts without a query.
            return WorkflowApprovalCycleCollectionService.GetCount(null);
        }

        public static int GetCount(EntityQuery query)
        {
            using (WorkflowApprovalCycleCollectionProvider provider = new WorkflowApprovalCycleCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
        #endregion
    }
}
