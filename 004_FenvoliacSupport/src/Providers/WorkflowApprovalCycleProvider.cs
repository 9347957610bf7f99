/*
 * Adds deletion of one workflow approval cycle row to the generated provider base, which already
 * supplies get, insert, update and load. DataDefinitions is the subclass the collection provider's
 * definitions derive from.
 */
using System.Data;
using System.Data.SqlClient;

using FW = mivaTix.Framework;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	[ExportProvider(ProviderType.Custom)]
	internal class WorkflowApprovalCycleProvider : global::Fenvolia.cSupport.Providers.Generated.WorkflowApprovalCycleProviderBase
	{
		#region Delete method

		/// <summary>
		/// Delete a <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance from the data source.
		/// </summary>
		/// <param name="workflowApprovalCycle">
		/// The <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance to delete.
		/// </param>
		internal void Delete(WorkflowApprovalCycle workflowApprovalCycle)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");

			// Only the identifier selects the row, so the entity's load span and other property
			// values play no part in what is deleted.
			string statement = string.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowApprovalCycle.Identifier);
				// Unlike the base Insert and Update, a SqlException here, including error 1205, is
				// not retried and passes to the caller.
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			finally
			{
				// Clearing in finally keeps a failed delete from leaving @identifier behind for
				// the next statement built on DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region DataDefinitions class
		internal class DataDefinitions : global::Fenvolia.cSupport.Providers.Generated.WorkflowApprovalCycleProviderBase.DataDefinitionsBase
		{
			#region Constructors
			public DataDefinitions()
				: base() { }
			#endregion
		}
		#endregion
	}
}
