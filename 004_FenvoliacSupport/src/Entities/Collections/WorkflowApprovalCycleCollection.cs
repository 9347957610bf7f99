using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the WorkflowApprovalCycle object.
	/// </summary>
	public class WorkflowApprovalCycleCollection : EntityList<WorkflowApprovalCycle, WorkflowApprovalCycleLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkflowApprovalCycleCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.WorkflowApprovalCycle objects to a collection of Entities.WorkflowApprovalCycle objects.
        /// </summary>
        public static WorkflowApprovalCycleCollection ConvertFromApiList(List<ApiEntities.WorkflowApprovalCycle> apiWorkflowApprovalCycleList)
        {
            WorkflowApprovalCycleCollection c = new WorkflowApprovalCycleCollection();

            // A null list throws at the loop; an empty list gives an empty collection.
            foreach (ApiEntities.WorkflowApprovalCycle obj in apiWorkflowApprovalCycleList)
            {
                // The cast uses the conversion declared between the API and entity types; order
                // and duplicates are kept.
                c.Add((WorkflowApprovalCycle)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this WorkflowApprovalCycle collection to a List of Api.Entities.WorkflowApprovalCycle objects.
        /// </summary>
        public static List<ApiEntities.WorkflowApprovalCycle> ConvertToApiList(WorkflowApprovalCycleCollection WorkflowApprovalCycleCollection )
        {
            System.Collections.Generic.List<ApiEntities.WorkflowApprovalCycle> c = new System.Collections.Generic.List<ApiEntities.WorkflowApprovalCycle>();

            // Each entity becomes one API item in its original position; a null argument throws
            // here.
            foreach (WorkflowApprovalCycle obj in WorkflowApprovalCycleCollection)
            {
                c.Add((ApiEntities.WorkflowApprovalCycle)obj);
            }

            return c;
        }
	}
}
