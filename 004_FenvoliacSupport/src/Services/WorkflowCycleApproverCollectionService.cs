/*
 * Reads workflow cycle approver collections and counts through a
 * WorkflowCycleApproverCollectionProvider opened and disposed per call. Get overloads validate the
 * load span, and the query overload also rejects a null query. The count overloads pass their
 * query, possibly null, through unchecked.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class WorkflowCycleApproverCollectionService : ServiceBase
    {
        #region Constructors

        private WorkflowCycleApproverCollectionService() { }

        #endregion

        #region Get Methods

        public static WorkflowCycleApproverCollection Get(WorkflowCycleApproverLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowCycleApproverCollectionProvider provider = new WorkflowCycleApproverCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Throws for a null query first, then validates the load span, then opens the provider.
        /// </summary>
        public static WorkflowCycleApproverCollection Get(EntityQuery query, WorkflowCycleApproverLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (WorkflowCycleApproverCollectionProvider provider = new WorkflowCycleApproverCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
        public static int GetCount()
        {
            // Forwards a null query to the provider's count, which is the only path here that
            // hands the provider null.
            return WorkflowCycleApproverCollectionService.GetCount(null);
        }

        public static int GetCount(EntityQuery query)
        {
            using (WorkflowCycleApproverCollectionProvider provider = new WorkflowCycleApproverCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
        #endregion
    }
}
