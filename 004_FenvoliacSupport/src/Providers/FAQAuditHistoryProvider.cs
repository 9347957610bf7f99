/*
 * Deletes one FAQAuditHistory row by its Identifier. The value is bound as a parameter on
 * DataAccessService, and the parameters are cleared once the command has run or failed.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// The Provider for a single FAQAuditHistory object. 
	/// </summary>
	internal class FAQAuditHistoryProvider : Generated.FAQAuditHistoryProviderBase
	{
		/// <summary>
		/// Deletes an FAQAuditHistory from the database.
		/// </summary>
		internal void Delete(FAQAuditHistory faqAuditHistory)
		{
			ValidateEntity(faqAuditHistory, "fAQAuditHistory");

			string commandText = "DELETE FROM FAQ_AUDIT_HISTORY WHERE ID = @identifier";

			try
			{
				// The identifier is bound as a parameter rather than written into the SQL text,
				// and it must be added before Execute runs the command.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, faqAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : Generated.FAQAuditHistoryProviderBase.DataDefinitionsBase
		{
		}
	}
}
