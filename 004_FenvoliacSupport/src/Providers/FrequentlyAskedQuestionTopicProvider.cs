using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class FrequentlyAskedQuestionTopicProvider : FrequentlyAskedQuestionTopicProviderBase
	{
		#region Delete Methods
		
		/// <summary>
		/// This method deletes the supplied <see cref="FrequentlyAskedQuestionTopic"/> object in the data source.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic"><see cref="FrequentlyAskedQuestionTopic"/> instance to be deleted in the data source.</param>
		internal void Delete(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");

			// Construct Delete Statement
			string cmd = "DELETE FROM " + DataDefinitions.Table + " WHERE " + DataDefinitions.Identifier + " = @identifier";
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestionTopic.Identifier);

				// Unlike Insert and Update, a deadlock here is not retried and goes straight to
				// the caller.
				DataAccessService.Execute(CommandType.Text, cmd.ToString());
			}
			finally
			{
				// Cleared even when the delete throws, so the next command does not inherit
				// @identifier.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		internal class DataDefinitions : FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase
		{
		}
	}
}
