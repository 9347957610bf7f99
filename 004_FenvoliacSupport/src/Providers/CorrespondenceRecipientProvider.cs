/*
 * Deletes one correspondence recipient row by its identifier. The identifier is bound as a
 * parameter on the shared data-access service, and the parameters are cleared afterwards even if
 * the statement throws.
 */
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceRecipientProvider : CorrespondenceRecipientProviderBase
	{
		internal void Delete(CorrespondenceRecipient correspondenceRecipient)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient");
		    
		    string sqlStatement = "DELETE FROM EMAIL_RECIPIENTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", CorrespondenceRecipientProviderBase.DataDefinitionsBase.IdentifierColumn, correspondenceRecipient.Identifier);
	            DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			finally
			{
				// Clearing here stops @identifier from carrying over into the next statement run
				// through the same service.
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : CorrespondenceRecipientProviderBase.DataDefinitionsBase
		{
		}
	}
}
