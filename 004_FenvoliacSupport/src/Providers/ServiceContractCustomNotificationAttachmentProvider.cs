/*
 * Deletes one service contract custom notification attachment row by its identifier, validating
 * the entity first and binding the identifier as a named parameter on the base class's data access
 * service.
 */
using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ServiceContractCustomNotificationAttachmentProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractCustomNotificationAttachmentProviderBase
	{
		#region Delete's

		/// <summary>Deletes a specific <see cref="ServiceContractCustomNotificationAttachment">entity</see>.</summary>
		/// <param name="serviceContractCustomNotificationAttachment">Specifies the <see cref="ServiceContractCustomNotificationAttachment"/> to delete.</param>
		internal void Delete(Fenvolia.cSupport.Entities.ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{
			// Validation runs before any parameter is added, so an invalid entity leaves the data
			// access service untouched.
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");
			string deleteCommand = @"DELETE FROM SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";
			try
			{
				// The identifier is bound as a parameter typed by the column definition, not
				// concatenated into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceContractCustomNotificationAttachment.Identifier);
				this.DataAccessService.Execute(CommandType.Text, deleteCommand.ToString());
			}
			finally
			{
				// Parameters sit on the shared data access service, so they are cleared even when
				// Execute throws, leaving none behind for later commands.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		/// <summary>
		/// Supplies the column definitions, such as IdentifierColumn, that Delete uses to type its
		/// parameter.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ServiceContractCustomNotificationAttachmentProviderBase.DataDefinitionsBase
		{
			public DataDefinitions() : base()
			{}
		}
	}
}
