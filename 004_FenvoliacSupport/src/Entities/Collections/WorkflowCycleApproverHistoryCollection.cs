using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the WorkflowCycleApproverHistory object.
	/// </summary>
	public class WorkflowCycleApproverHistoryCollection : EntityList<WorkflowCycleApproverHistory, WorkflowCycleApproverHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkflowCycleApproverHistoryCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.WorkflowCycleApproverHistory objects to a collection of Entities.WorkflowCycleApproverHistory objects.
        /// </summary>
        public static WorkflowCycleApproverHistoryCollection ConvertFromApiList(List<ApiEntities.WorkflowCycleApproverHistory> apiWorkflowCycleApproverHistoryList)
        {
            // A new collection is returned on each call, and the list passed in is only read.
            WorkflowCycleApproverHistoryCollection c = new WorkflowCycleApproverHistoryCollection();

            // A null list throws once enumeration begins; an empty list gives an empty collection.
            foreach (ApiEntities.WorkflowCycleApproverHistory obj in apiWorkflowCycleApproverHistoryList)
            {
                // The explicit conversion runs once per item, so order, count and duplicates match
                // the input.
                c.Add((WorkflowCycleApproverHistory)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this WorkflowCycleApproverHistory collection to a List of Api.Entities.WorkflowCycleApproverHistory objects.
        /// </summary>
        public static List<ApiEntities.WorkflowCycleApproverHistory> ConvertToApiList(WorkflowCycleApproverHistoryCollection WorkflowCycleApproverHistoryCollection )
        {
            System.Collections.Generic.List<ApiEntities.WorkflowCycleApproverHistory> c = new System.Collections.Generic.List<ApiEntities.WorkflowCycleApproverHistory>();

            // A null collection throws here; each entity becomes one API item in the same
            // position.
            foreach (WorkflowCycleApproverHistory obj in WorkflowCycleApproverHistoryCollection)
            {
                c.Add((ApiEntities.WorkflowCycleApproverHistory)obj);
            }

            return c;
        }
	}
}
