/*
 * Deletes one change workflow group row by its ID with a parameterized statement. Loading,
 * inserting and updating come from the generated base provider.
 */
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    [ToolboxItem(false)]
    internal class ChangeWorkflowGroupProvider : ChangeWorkflowGroupProviderBase
    {
        #region Delete

		internal void Delete(ChangeWorkflowGroup changeWorkflowGroup)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");

			string sqlStatement = "DELETE FROM CHANGE_WORKFLOW_GROUP_RELATIONSHIP WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", ChangeWorkflowGroupProviderBase.DataDefinitionsBase.IdentifierColumn, changeWorkflowGroup.Identifier);
				this.DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			finally
			{
				// Parameters are cleared even when Execute throws, so a leftover @identifier is
				// not carried into the next command on the shared data access service.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

	    #region DataDefinitions

		#region DataDefinitionsBase

		internal new class DataDefinitions : ChangeWorkflowGroupProviderBase.DataDefinitionsBase
		{

		}

		#endregion
		#endregion
	}
}
