using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the WorkflowApprovalCycleHistory object.
	/// </summary>
	public class WorkflowApprovalCycleHistoryCollection : EntityList<WorkflowApprovalCycleHistory, WorkflowApprovalCycleHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkflowApprovalCycleHistoryCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.WorkflowApprovalCycleHistory objects to a collection of Entities.WorkflowApprovalCycleHistory objects.
        /// </summary>
        public static WorkflowApprovalCycleHistoryCollection ConvertFromApiList(List<ApiEntities.WorkflowApprovalCycleHistory> apiWorkflowApprovalCycleHistoryList)
        {
            // A new collection is returned on each call, and the list passed in is only read.
            WorkflowApprovalCycleHistoryCollection c = new WorkflowApprovalCycleHistoryCollection();

            // A null list throws when enumeration begins; an empty list yields an empty
            // collection.
            foreach (ApiEntities.WorkflowApprovalCycleHistory obj in apiWorkflowApprovalCycleHistoryList)
            {
                // Each item passes through the explicit conversion, so order and count match the
                // input.
                c.Add((WorkflowApprovalCycleHistory)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this WorkflowApprovalCycleHistory collection to a List of Api.Entities.WorkflowApprovalCycleHistory objects.
        /// </summary>
        public static List<ApiEntities.WorkflowApprovalCycleHistory> ConvertToApiList(WorkflowApprovalCycleHistoryCollection WorkflowApprovalCycleHistoryCollection )
        {
            System.Collections.Generic.List<ApiEntities.WorkflowApprovalCycleHistory> c = new System.Collections.Generic.List<ApiEntities.WorkflowApprovalCycleHistory>();

            // A null collection throws here. The result holds one API item per entity, in the same
            // order.
            foreach (WorkflowApprovalCycleHistory obj in WorkflowApprovalCycleHistoryCollection)
            {
                c.Add((ApiEntities.WorkflowApprovalCycleHistory)obj);
            }

            return c;
        }
	}
}
