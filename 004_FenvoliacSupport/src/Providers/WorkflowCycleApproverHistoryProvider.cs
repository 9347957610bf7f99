/*
 * Deletes one WorkflowCycleApproverHistory row from WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP,
 * matching its ID column against the entity's Identifier. The parameter is added to the shared
 * DataAccessService and then the statement is executed. The parameters are cleared in a finally
 * block, so they do not carry over into the service's next command, even when execution throws.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using System.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Entity = Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides operations used to create, retrieve, update, and delete <see cref="WorkflowCycleApproverHistory"/> objects from the data store.
	/// </summary>
	internal class WorkflowCycleApproverHistoryProvider : Generated.WorkflowCycleApproverHistoryProviderBase
	{
		
		//
		// Public
		//

		#region WorkflowCycleApproverHistory Delete Methods
		internal void Delete(WorkflowCycleApproverHistory workflowCycleApproverHistory)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");
            
			// Prepare CommandText
			string deleteSql = 
				@"DELETE FROM WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP
    WHERE ID = @identifier";
			try
			{
				// The parameter's column definition comes from DataDefinitions.IdentifierColumn,
				// which is inherited from DataDefinitionsBase because the nested class declares no
				// members.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, workflowCycleApproverHistory.Identifier);
				
				DataAccessService.Execute(CommandType.Text, deleteSql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion /WorkflowCycleApproverHistory Delete Methods

		//
		// Private
		//

		#region DataDefinitions

		internal new class DataDefinitions : Generated.WorkflowCycleApproverHistoryProviderBase.DataDefinitionsBase
		{
        }
		#endregion /DataDefinitions
	}
}
