/*
 * Deletes one problem correspondence history row by its Identifier with a text DELETE command. The
 * identifier is passed as the @identifier parameter on DataAccessService, and parameters are
 * cleared in finally whether or not the command succeeds.
 */
namespace Fenvolia.cSupport.Providers
{
	using System.Data;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	internal class ProblemCorrespondenceHistoryProvider : ProblemCorrespondenceHistoryProviderBase
	{
		internal void Delete(ProblemCorrespondenceHistory problemCorrespondenceHistory)
		{
			ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");
			string cmd =
				@"DELETE FROM PROBLEM_CORRESPONDENCE_HISTORY WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problemCorrespondenceHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, cmd.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// Declares no members, so the IdentifierColumn used in Delete comes from
		/// DataDefinitionsBase.
		/// </summary>
		internal class DataDefinitions : ProblemCorrespondenceHistoryProviderBase.DataDefinitionsBase
	{
		public DataDefinitions() { }
	}
	}
}
