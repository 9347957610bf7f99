#region Using directives

using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Represents the data source provider for ProblemAttachment entities.
	/// </summary>
	internal class ProblemAttachmentProvider : ProblemAttachmentProviderBase
	{
		internal class DataDefinitions : ProblemAttachmentProviderBase.DataDefinitionsBase { }

		#region Methods
		
		// Explicit method provided by the concrete provider class that serves as an entry point for deleting
		// entities in the data source.
		internal void Delete(ProblemAttachment problemAttachment)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			string sql = "DELETE FROM PROBLEM_ATTACHMENTS WHERE ID = @identifier";
			try
			{
				// The identifier is bound as a parameter rather than written into the statement
				// text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problemAttachment.Identifier);

				// Execute the query.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Cleared even if the delete throws, so @identifier is not carried into the next
				// command on the shared service.
				DataAccessService.ClearParameters();
			}
		}
		
		#endregion
    }
}
