/*
 * Deletes one attachment row from CUSTOM_NOTIFICATIONS_ATTACHMENTS by its identifier. The entity
 * is validated first. The identifier is then added as a parameter on the shared DataAccessService
 * and the text command is executed.
 */
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentCustomNotificationAttachmentProvider : IncidentCustomNotificationAttachmentProviderBase
	{
		internal void Delete(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");

			const string sql = @"DELETE FROM CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";

			try
			{
				// The value is passed as the named parameter @identifier along with the base
				// identifier column definition, rather than being spliced into the SQL text.
				DataAccessService.AddParameter("@identifier", Fenvolia.cSupport.Providers.Generated.IncidentCustomNotificationAttachmentProviderBase.DataDefinitionsBase.IdentifierColumn, incidentCustomNotificationAttachment.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so this call's parameter does not stay on the
				// shared DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Adds nothing to the base definitions. The collection provider's private DataDefinitions
		/// derives from this class.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.IncidentCustomNotificationAttachmentProviderBase.DataDefinitionsBase
		{
			public DataDefinitions()
			{
			}
		}
	}
}
