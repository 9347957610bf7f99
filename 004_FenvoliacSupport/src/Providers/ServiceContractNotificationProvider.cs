using System;
using System.Data;
using System.ServiceModel;
using System.Text;

using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality to deal with <see cref="ServiceContractNotification"/> instances.
	/// </summary>
	internal class ServiceContractNotificationProvider : ServiceContractNotificationProviderBase
	{
		#region Methods

		/// <summary>
		/// Removes an existing <see cref="ServiceContractNotification"/> object from the data store.
		/// </summary>
		/// <param name="serviceContractNotification">The <see cref="ServiceContractNotification"/> object to remove.</param>
		/// <exception cref="ArgumentNullException">serviceContractNotification is null (Nothing in Visual Basic).</exception>
		/// <exception cref="CSupportEntityException">serviceContractNotification is not valid.</exception>
		internal void Delete(ServiceContractNotification serviceContractNotification)
		{
			// Validation runs before any parameter is added, so an invalid entity throws without
			// leaving a parameter on DataAccessService.
			ValidateEntity(serviceContractNotification, "serviceContractNotification");

			StringBuilder query = new StringBuilder();
			query.Append("DELETE FROM SERVICE_CONTRACT_NOTIFY_QUEUE WHERE ID = @identifier");

			try
			{
				// The identifier is passed as a parameter, not put into the SQL text.
				// IdentifierColumn sets how it is typed.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractNotification.Identifier);
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			finally
			{
				// This runs even if Execute throws, so @identifier is never carried into the next
				// command issued through DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		/// <summary>
		/// This class introduces additional data definitions specific to the <see cref="ServiceContractNotificationProvider"/> class.
		/// </summary>
		internal class DataDefinitions : ServiceContractNotificationProviderBase.DataDefinitionsBase
		{
		}
	}
}
