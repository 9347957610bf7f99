/*
 * Removes one correspondence template attachment row from EMAIL_ATTACHMENT_TEMPLATE, matching its
 * identifier through a parameter registered on DataAccessService and cleared afterwards.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider
	internal class CorrespondenceTemplateAttachmentProvider : CorrespondenceTemplateAttachmentProviderBase
	{
		#region Private Classes

		/// <summary>
		/// Adds nothing to DataDefinitionsBase; the collection provider's private DataDefinitions
		/// derives from this class.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Deletes a correspondence template attachment from the database.
		/// </summary>
		/// <param name="correspondenceTemplateAttachment">The attachment to delete</param>
		// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider.Delete()
		internal void Delete(CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
		{
			ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");

			// The @identifier placeholder must match the parameter name added below.
			string strDeleteStatement = "DELETE FROM EMAIL_ATTACHMENT_TEMPLATE WHERE ID = @identifier";

			try {
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplateAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, strDeleteStatement.ToString());
			} finally {
				// Runs in finally so that a failed Execute does not leave @identifier registered
				// on DataAccessService for later commands.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Constructors

		// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider.CorrespondenceTemplateAttachmentProvider()
		public CorrespondenceTemplateAttachmentProvider()
		{
		}

		#endregion
	}
}
