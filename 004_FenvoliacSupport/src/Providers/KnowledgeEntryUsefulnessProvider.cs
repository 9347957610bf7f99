/*
 * Deletes one KnowledgeEntryUsefulness row from KBASE_USEFULNESS by its identifier, using a
 * parameter on the shared DataAccessService.
 */
namespace Fenvolia.cSupport.Providers
{
	using System.Data;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers.Generated;

	/// <summary>The data source provider for the <see cref="KnowledgeEntryUsefulness"/> entity.</summary>
	internal class KnowledgeEntryUsefulnessProvider : KnowledgeEntryUsefulnessProviderBase
	{
		internal void Delete(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
		{
			this.ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

			string sql = "DELETE FROM KBASE_USEFULNESS WHERE ID = @identifier";

			try
			{
				// The identifier is bound as a typed parameter, using the identifier column
				// definition, rather than written into the SQL text.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryUsefulness.Identifier);

				this.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Parameters are held on the shared DataAccessService, so they are cleared even
				// when Execute throws; otherwise @identifier would be left over for the next
				// command.
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>Data access related definitions for <see cref="KnowledgeEntryUsefulness"/> entities and collections.</summary>
		internal new class DataDefinitions : KnowledgeEntryUsefulnessProviderBase.DataDefinitionsBase
		{
		}
	}
}
