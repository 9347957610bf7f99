/*
 * Deletes one feedback row from KBASE_FEEDBACK by its identifier, binding that identifier as a
 * parameter on the shared data access service and clearing it afterwards.
 */
using Fenvolia.cSupport.Entities;

using System.Data;

namespace Fenvolia.cSupport.Providers
{
	internal class KnowledgeEntryFeedbackProvider : Fenvolia.cSupport.Providers.Generated.KnowledgeEntryFeedbackProviderBase
	{
		/// <summary>
		/// Deletes a KnowledgeEntryFeedback object from the database.
		/// </summary>
		/// <param name="knowledgeEntryFeedback">The KnowledgeEntryFeedback object to delete.</param>
		internal void Delete(KnowledgeEntryFeedback knowledgeEntryFeedback)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");

			string sql = "DELETE FROM KBASE_FEEDBACK WHERE ID = @identifier";

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, knowledgeEntryFeedback.Identifier);

				this.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clearing in finally keeps the parameter from staying on the shared service for
				// the next command, even when Execute throws.
				this.DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.KnowledgeEntryFeedbackProviderBase.DataDefinitionsBase
		{
		}
	}
}
