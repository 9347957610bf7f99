namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// AssetAttachmentProvider class.
	/// </summary>
	internal class AssetAttachmentProvider : Generated.AssetAttachmentProviderBase
	{

		#region DataDefinitions

		internal class DataDefinitions
			: Generated.AssetAttachmentProviderBase.DataDefinitionsBase
		{

		}

		#endregion

		#region Persistence

		/// <summary>
		/// Deletes the underlying data store represented by the indicated instance.
		/// </summary>
		internal void Delete(Entities.AssetAttachment assetAttachment)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves no
			// parameter behind.
			ValidateEntity(assetAttachment, "assetAttachment");
			string SQL
				= "DELETE FROM ASSET_ATTACHMENTS "
				+ "WHERE ID = @identifier";

			try
			{
				// Attempt to delete the row.
				DataAccessService
					.AddParameter("@identifier", DataDefinitions.IdentifierColumn,
						assetAttachment.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, SQL.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so the @identifier parameter is never carried
				// into the next command on DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

	}
}
