/*
 * Deletes one configuration-item custom notification attachment row by its identifier, running a
 * parameterized SQL DELETE through DataAccessService. The parameter is added before the command
 * runs and cleared afterwards whether or not execution succeeds.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Providers
{
	#region ConfigurationItemCustomNotificationAttachmentProvider

	/// <summary>
	/// This class is the 'Provider' class for Entity type 'ConfigurationItemCustomNotificationAttachment'. 
	/// Encapsulates access to an underlying data source.
	/// </summary>
	internal class ConfigurationItemCustomNotificationAttachmentProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemCustomNotificationAttachmentProviderBase
	{

		#region Delete method

		internal void Delete(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotificationAttachment configurationItemCustomNotificationAttachment)
		{
			// The entity is validated first, so an invalid argument fails before any parameter is
			// added to DataAccessService.
			ValidateEntity(configurationItemCustomNotificationAttachment, "configurationItemCustomNotificationAttachment");

			const string cmdDeleteString = 
				"DELETE FROM CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";

			try
			{
				// The identifier is bound to @identifier using the column definition from
				// DataDefinitions rather than being concatenated into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemCustomNotificationAttachment.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, cmdDeleteString);
			}
			finally
			{
				// Clearing in finally keeps a failed Execute from leaving @identifier on the
				// service for the next command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region DataObjectDefinitions class

		/// <summary>
		/// Empty nested type that inherits the generated column definitions, such as
		/// IdentifierColumn; the collection provider's DataDefinitions derives from it.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ConfigurationItemCustomNotificationAttachmentProviderBase.DataDefinitionsBase
		{ }
		#endregion
	}
	#endregion
}

#pragma warning restore 1591
