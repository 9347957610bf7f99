/*
 * Adds deletion by identifier to the shared base provider. DataDefinitions re-exposes the base
 * table and column definitions under this class.
 */
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentWorkflowGroupProvider : Generated.IncidentWorkflowGroupProviderBase
	{
		internal void Delete(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");

			// Only the row whose ID matches the entity's identifier is removed.
			var deleteStatement = "DELETE FROM " + DataDefinitions.Table + " WHERE ID = @identifier";

			try
			{
				// Unlike the base operations, this delete does not repeat after error 1205. The
				// finally block still clears @identifier from the shared parameter list.
				DataAccessService.AddParameter("@identifier", Generated.IncidentWorkflowGroupProviderBase.DataDefinitionsBase.IdentifierColumn, incidentWorkflowGroup.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions

		internal new class DataDefinitions : Generated.IncidentWorkflowGroupProviderBase.DataDefinitionsBase
		{

		}
		#endregion
	}
}
