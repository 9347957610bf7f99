/*
 * Deletes one CHANGE_AUDIT_HISTORY row, matched by the entity's Identifier after the entity is
 * validated. The identifier is bound as @identifier on the shared DataAccessService, and the
 * parameters are cleared in a finally block.
 */
using System.Text;
using System.Data;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeAuditHistoryProvider : Fenvolia.cSupport.Providers.Generated.ChangeAuditHistoryProviderBase
	{
		internal void Delete(Fenvolia.cSupport.Entities.ChangeAuditHistory changeAuditHistory)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("DELETE FROM CHANGE_AUDIT_HISTORY WHERE ID = @identifier");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Exposes the generated column definitions, including IdentifierColumn, under this
		/// provider's name; the collection provider derives its own definitions from this class.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ChangeAuditHistoryProviderBase.DataDefinitionsBase
		{
			public DataDefinitions()
			{
			}
		}
	}
}
