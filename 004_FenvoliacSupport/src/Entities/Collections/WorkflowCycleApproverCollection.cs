using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the WorkflowCycleApprover object.
	/// </summary>
	public class WorkflowCycleApproverCollection : EntityList<WorkflowCycleApprover, WorkflowCycleApproverLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkflowCycleApproverCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.WorkflowCycleApprover objects to a collection of Entities.WorkflowCycleApprover objects.
        /// </summary>
        public static WorkflowCycleApproverCollection ConvertFromApiList(List<ApiEntities.WorkflowCycleApprover> apiWorkflowCycleApproverList)
        {
            // The input list is only read; a new collection is returned each call.
            WorkflowCycleApproverCollection c = new WorkflowCycleApproverCollection();

            // A null list throws at the loop; an empty one gives an empty collection.
            foreach (ApiEntities.WorkflowCycleApprover obj in apiWorkflowCycleApproverList)
            {
                // Relies on the conversion declared between the two WorkflowCycleApprover types;
                // order is kept.
                c.Add((WorkflowCycleApprover)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this WorkflowCycleApprover collection to a List of Api.Entities.WorkflowCycleApprover objects.
        /// </summary>
        public static List<ApiEntities.WorkflowCycleApprover> ConvertToApiList(WorkflowCycleApproverCollection WorkflowCycleApproverCollection )
        {
            System.Collections.Generic.List<ApiEntities.WorkflowCycleApprover> c = new System.Collections.Generic.List<ApiEntities.WorkflowCycleApprover>();

            // One API item per entity, in the same order; a null argument throws.
            foreach (WorkflowCycleApprover obj in WorkflowCycleApproverCollection)
            {
                c.Add((ApiEntities.WorkflowCycleApprover)obj);
            }

            return c;
        }
	}
}
