using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods for interacting with EmailMessageConditions.
	/// </summary>
	internal class EmailMessageConditionProvider
		:  Generated.EmailMessageConditionProviderBase
	{
		#region Internals

		/// <summary>
		/// Deletes the supplied EmailMessageCondition
		/// from the data store.
		/// </summary>
		/// <param name="emailMessageCondition">
		/// EmailMessageCondition instance that
		/// contains the data which will be deleted. 
		/// </param>
		internal void Delete(EmailMessageCondition emailMessageCondition)
		{
			// Removes the single RULE_CONDITIONS row with the condition's ID. Unlike the rule
			// provider, no deadlock retry is attempted here.
			this.ValidateEntity(emailMessageCondition, "emailMessageCondition");

			string deleteStatement = "DELETE FROM RULE_CONDITIONS WHERE ID = @identifier";

			try
			{
				this.DataAccessService.AddParameter("@identifier",
					DataDefinitions.IdentifierColumn, emailMessageCondition.Identifier);

				this.DataAccessService.Execute(System.Data.CommandType.Text,
						deleteStatement.ToString());
			}
			finally
			{
				// Runs on success and failure alike, so @identifier never stays on the shared
				// DataAccessService for the next statement.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion Internals

		/// <summary>
		/// Nested class containing the data definitions
		/// specific to the EmailMessageConditionProvider.
		/// </summary>
		internal new class DataDefinitions : EmailMessageConditionProviderBase.DataDefinitionsBase
		{

		}
	}
}
