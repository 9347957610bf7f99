using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Providers;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Retrieves and/or Persist instances of the <see cref="ProblemWorkHistory"/> object definition.
	/// </summary>
	/// <seealso cref="ProblemWorkHistory"/>
	///	<seealso cref="ProblemWorkHistoryCollection"/>
	///	<seealso cref="ProblemWorkHistoryCollectionProviderBase"/>
	///	<seealso cref="ProblemWorkHistoryProvider"/>
	///	<seealso cref="ProblemWorkHistoryProviderBase"/>
	///	<seealso cref="ProblemWorkHistoryService"/>
	///	<seealso cref="ProblemWorkHistoryServiceBase"/>
	internal class ProblemWorkHistoryProvider : ProblemWorkHistoryProviderBase
	{

		internal void Delete(ProblemWorkHistory problemWorkHistory)
		{
			ValidateEntity(problemWorkHistory, "problemWorkHistory");
			string commandText = string.Format("DELETE FROM PROBLEM_WORK_HISTORY WHERE ID = @identifier");
			try
			{
				// The identifier is bound, typed by IdentifierColumn, rather than formatted into
				// the statement.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problemWorkHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				// Runs even when the delete throws, so @identifier never carries over to the next
				// command on the shared service.
				DataAccessService.ClearParameters();
			}
		}

		///<summary>This class defines the Column definitions for the ProblemWorkHistory entity.</summary>
		internal new class DataDefinitions : ProblemWorkHistoryProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Hides the base definitions; the collection provider's private DataDefinitions
			/// derives from this class.
			/// </summary>
			public DataDefinitions()
			{
			}
		}
	}
}
