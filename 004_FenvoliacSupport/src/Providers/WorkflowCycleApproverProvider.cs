using System.Linq;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods for obtaining <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> objects from a data store.
	/// </summary>
	/// <remarks>
	/// The <strong>WorkflowCycleApproverProvider</strong> type is responsible for obtaining <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> objects from a data store
	/// or an existing context. The <see cref="WorkflowCycleApproverProvider"/> type inherits data access methods
	/// from <see cref="WorkflowCycleApproverProviderBase"/>.
	/// </remarks>
	internal class WorkflowCycleApproverProvider : WorkflowCycleApproverProviderBase
	{
		#region Delete Methods

		/// <summary>
		/// Deletes a persisted <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> object.
		/// </summary>
		/// <param name="workflowCycleApprover">
		/// The <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> object that is to be deleted.
		/// </param>
		internal void Delete(WorkflowCycleApprover workflowCycleApprover)
		{
			// Validation runs first so nothing is added to the shared service's parameters for an
			// invalid entity.
			this.ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

			// Build the SQL
			string sqlCommandText =
				 "DELETE FROM WORKFLOW_CYCLE_APPROVERS " +
				 "WHERE ID = @identifier";

			// Delete the member
			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, workflowCycleApprover.Identifier);
				this.DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
			}
			finally
			{
				// Parameters live on the shared data access service, so they are cleared even when
				// Execute throws; otherwise @identifier would stay bound for the next command.
				this.DataAccessService.ClearParameters();
			}
		}
		#endregion Delete Methods

		#region Data Definitions

		/// <summary>
		/// The collection provider derives its definitions from this class, so changes here affect
		/// both providers.
		/// </summary>
		internal class DataDefinitions : WorkflowCycleApproverProviderBase.DataDefinitionsBase
		{
		}

		#endregion Data Definitions
	}
}
