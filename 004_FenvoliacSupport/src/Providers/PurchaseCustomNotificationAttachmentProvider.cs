using System;
using System.Data;
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	#region PurchaseCustomNotificationAttachmentProvider Class

	/// <summary>
	/// Maps <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNotificationAttachment"/> entities 
	/// to records in the <c>PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS</c> table in the database, and performs
	/// commands on them.
	/// </summary>
	internal class PurchaseCustomNotificationAttachmentProvider : Generated.PurchaseCustomNotificationAttachmentProviderBase
	{
		#region Custom Methods
		
		/// <summary>
		/// Delete a PurchaseCustomNotificationAttachment from the data store.
		/// </summary>
		/// <param name="purchaseCustomNotificationAttachment">An instance of a <see cref="PurchaseCustomNotificationAttachment"/> with a valid identity.</param>
		/// <exception cref="ArgumentNullException"><paramref name="purchaseCustomNotificationAttachment"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="purchaseCustomNotificationAttachment"/> does not have a valid identity.</exception>
		internal void Delete(PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
		{
			// Runs before any parameter is added, so a null or identity-less entity throws without
			// touching the DataAccessService parameter list.
			ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

			string command = "DELETE FROM PURCHASE_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";

			try
			{

				// The identifier is bound as a parameter typed by the identifier column's
				// definition, not concatenated into the SQL text.
				DataAccessService.AddParameter(
					"@identifier",
					Generated.PurchaseCustomNotificationAttachmentProviderBase.DataDefinitionsBase.IdentifierColumn,
					purchaseCustomNotificationAttachment.Identifier);
                
				DataAccessService.Execute(CommandType.Text, command.ToString());
			}
			finally
			{
				// Parameters stay on DataAccessService between calls. Clearing them in finally
				// keeps @identifier out of the next command, even when Execute throws.
				DataAccessService.ClearParameters();
			}
		}
		
		#endregion

		#region DataDefinitions Class

		internal class DataDefinitions : Generated.PurchaseCustomNotificationAttachmentProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	}
	#endregion
}
