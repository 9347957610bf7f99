/*
 * Removes a single CUSTOM_FIELD_COLLECTIONS row by its identifier with a parameterized DELETE run
 * through the inherited DataAccessService; the parameter is added to that service, the command
 * executed, and the parameters cleared afterwards.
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
	/// Provides functionality for interacting with CustomFieldCollection objects.
	/// </summary>
	internal class CustomFieldCollectionProvider : CustomFieldCollectionProviderBase
	{
		/// <summary>
		/// Deletes the supplied entity from the database.
		/// </summary>
		internal void Delete(CustomFieldCollection customFieldCollection)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");

			StringBuilder sb = new StringBuilder("DELETE FROM CUSTOM_FIELD_COLLECTIONS WHERE ID = @identifier");

			try
			{
				// The @identifier name must match the placeholder in the SQL text above.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customFieldCollection.Identifier);

				DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so the identifier parameter is not left on the
				// service for the next command.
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
