namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides a Provider for the <see cref="ConfigurationItemAttachment"/> entities.
	/// </summary>
	internal class ConfigurationItemAttachmentProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAttachmentProviderBase
	{
		/// <summary>
		/// Deletes a <see cref="ConfigurationItemAttachment"/> entity.
		/// </summary>
		/// <param name="configurationItemAttachment">The <see cref="ConfigurationItemAttachment"/> entity to delete.</param>
		internal void Delete(Fenvolia.cSupport.Entities.ConfigurationItemAttachment configurationItemAttachment)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves nothing
			// on the data access service.
			this.ValidateEntity(configurationItemAttachment, "configurationItemAttachment");

			string query = @"DELETE FROM CONFIGURATION_ITEM_ATTACHMENTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", Fenvolia.cSupport.Providers.Generated.ConfigurationItemAttachmentProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemAttachment.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, query.ToString());
			}
			finally
			{
				// Cleared in finally so a failed delete does not leave its parameter for the next
				// command.
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAttachmentProviderBase.DataDefinitionsBase
		{
		}
	}
}
