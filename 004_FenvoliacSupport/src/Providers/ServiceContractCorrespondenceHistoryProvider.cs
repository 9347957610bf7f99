#region

using System;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// <para>Provides methods used to communicate with a <see cref="Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory"/> in a persistent data store.</para>
	/// </summary>
	internal class ServiceContractCorrespondenceHistoryProvider : ServiceContractCorrespondenceHistoryProviderBase
	{
		#region Operational Methods

		#region Delete

		/// <summary>
		/// Deletes the row in the database that directly corresponds to the supplied entity.
		/// </summary>
		/// <param name="serviceContractCorrespondenceHistory">The instance of <see cref="Fenvolia.cSupport.Entities.ServiceContractCorrespondenceHistory"/> to be deleted from the database.</param>
		/// <exception cref="System.ArgumentNullException">Raised when <paramref name="serviceContractCorrespondenceHistory"/> is null.</exception>
		internal void Delete(ServiceContractCorrespondenceHistory serviceContractCorrespondenceHistory)
		{
			// Validated first so no parameter is added for a null entity.
			ValidateEntity(serviceContractCorrespondenceHistory, "serviceContractCorrespondenceHistory");

			// Only the row whose ID matches the entity's Identifier is removed; the value goes in
			// as a parameter, not into the text.
			String commandText = "DELETE FROM SERVICE_CONTRACT_CORRESPONDENCE_HISTORY WHERE ID = @identifier";
			// Cleared in finally so @identifier does not stay on DataAccessService for the next
			// command when Execute throws.
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceContractCorrespondenceHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region DataDefinitions

		/// <summary>
		/// Empty; the collection provider's DataDefinitions derives from it.
		/// </summary>
		internal class DataDefinitions : ServiceContractCorrespondenceHistoryProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	}
}
