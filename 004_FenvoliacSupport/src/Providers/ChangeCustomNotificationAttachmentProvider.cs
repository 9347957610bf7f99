/*
 * Deletes one change custom notification attachment row by its identifier, using a parameterized
 * DELETE statement run through the shared DataAccessService.
 */
using System.Text;
using System.Data;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeCustomNotificationAttachmentProvider : Generated.ChangeCustomNotificationAttachmentProviderBase
	{
		internal class DataDefinitions : Generated.ChangeCustomNotificationAttachmentProviderBase.DataDefinitionsBase
		{
		}

		#region Delete Methods

		#region Delete

		internal void Delete(Entities.ChangeCustomNotificationAttachment changeCustomNotificationAttachment)
		{
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");

			StringBuilder sqlDelete = new StringBuilder("DELETE FROM CHANGE_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeCustomNotificationAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlDelete.ToString());
			}
			finally
			{
				// Clearing runs in finally so the @identifier parameter is taken off
				// DataAccessService whether or not Execute throws, and the next command does not
				// inherit it.
				DataAccessService.ClearParameters();
			}
		}


		#endregion

		#endregion
	}
}
