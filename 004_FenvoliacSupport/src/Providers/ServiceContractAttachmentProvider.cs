using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This type implements the base data functionality for <see cref="Fenvolia.cSupport.Entities.ServiceContractAttachment"/> objects.
	/// </summary>
	internal class ServiceContractAttachmentProvider : Fenvolia.cSupport.Providers.Generated.ServiceContractAttachmentProviderBase
	{
		/// <summary>
		/// Deletes the specified object from the database.
		/// </summary>
		/// <param name="serviceContractAttachment">The object to delete.</param>
		internal void Delete (ServiceContractAttachment serviceContractAttachment)
		{
			ValidateEntity (serviceContractAttachment, "serviceContractAttachment");

			// The identifier is bound as a parameter, not written into the SQL text.
			string sql = "DELETE FROM SERVICE_CONTRACT_ATTACHMENTS WHERE ID = @identifier";

			// The data access service keeps the parameters it is given. The finally block clears
			// them even when Execute throws, so this identifier never carries over into the next
			// command.
			try {
				DataAccessService.AddParameter ("@identifier", DataDefinitions.IdentifierColumn, serviceContractAttachment.Identifier);
				DataAccessService.Execute (CommandType.Text, sql.ToString ());
			} finally {
				DataAccessService.ClearParameters ();
			}
		}

		#region - Data Definitions -

		/// <summary>
		/// Defines the datasource columns for this type.
		/// </summary>
		internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ServiceContractAttachmentProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Initializes an instance of this type.
			/// </summary>
			public DataDefinitions ()
			{
			}
		}

		#endregion
	}
}
