using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides access to a KnowledgeEntryAuditHistory instance.
	/// </summary>
	/// <remarks>
	/// This provider class is used to provide data to the business layer.
	/// </remarks>
	internal class KnowledgeEntryAuditHistoryProvider : KnowledgeEntryAuditHistoryProviderBase
	{
		#region Delete

		/// <summary>
		/// Deletes the specified KnowledgeEntryAuditHistory instance from the data store.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">An instance of a <see cref="KnowledgeEntryAuditHistory" /> class to be deleted.</param>
		internal void Delete(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves nothing
			// to clear.
			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory");

			// Only the row whose ID equals the entity's Identifier is deleted. An identifier with
			// no matching row deletes nothing.
			string sql = String.Format("DELETE FROM KBASE_AUDIT_HISTORY WHERE ID = @identifier");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Runs even if Execute throws, so the identifier parameter is not left behind.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Other

		internal class DataDefinitions : DataDefinitionsBase
		{
		}

		#endregion
	}  // End of class
}  // End of namespace
