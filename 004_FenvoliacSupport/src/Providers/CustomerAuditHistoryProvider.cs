/*
 * Deletes one CUSTOMER_AUDIT_HISTORY row, matched by the entity's Identifier, through a
 * parameterized DELETE statement run by DataAccessService.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CustomerAuditHistoryProvider : CustomerAuditHistoryProviderBase
	{
		#region DataDefinitions
		internal new class DataDefinitions : CustomerAuditHistoryProviderBase.DataDefinitionsBase {}
		#endregion

		#region Delete

		internal void Delete(Fenvolia.cSupport.Entities.CustomerAuditHistory customerAuditHistory)
		{
			ValidateEntity(customerAuditHistory, "customerAuditHistory");
			
			string sql = "DELETE FROM CUSTOMER_AUDIT_HISTORY WHERE ID = @identifier";

			try
			{
				// The entity is validated first, so Identifier is read only from an entity that
				// passed ValidateEntity.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customerAuditHistory.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			finally
			{
				// The finally block clears @identifier whether or not Execute succeeds, keeping it
				// out of later commands.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

	}
}
