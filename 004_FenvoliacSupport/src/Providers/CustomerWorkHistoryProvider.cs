/*
 * Removes a single CUSTOMER_WORK_HISTORY row by its identifier with a parameterized DELETE run
 * through the inherited DataAccessService; the parameter is added, the command executed, then the
 * parameters cleared.
 */
using System.Data;
using System.Text;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality for interacting with CustomerWorkHistory objects.
	/// </summary>
	internal class CustomerWorkHistoryProvider : CustomerWorkHistoryProviderBase
	{
		/// <summary>
		/// Deletes the supplied entity from the database.
		/// </summary>
		internal void Delete(CustomerWorkHistory customerWorkHistory)
		{
			ValidateEntity(customerWorkHistory, "customerWorkHistory");

			StringBuilder sb = new StringBuilder("DELETE FROM CUSTOMER_WORK_HISTORY WHERE ID = @identifier");

			try
			{
				// The @identifier name must match the placeholder in the SQL text above.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customerWorkHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so the identifier parameter is not left on the
				// service for the next command, such as the @number query built in
				// CustomerWorkHistoryCollectionProvider.
				DataAccessService.ClearParameters();
			}
		}

    #region Data Definitions
    #region DataDefinitions
    internal class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion DataDefinitions
    #endregion Data Definitions
  }
}
