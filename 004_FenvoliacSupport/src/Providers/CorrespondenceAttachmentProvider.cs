/*
 * Deletes one attachment row from EMAIL_ATTACHMENTS by its identifier. The entity is checked
 * first, the identifier is bound as a named parameter on the shared DataAccessService, and the
 * parameters are cleared afterwards whether or not the delete succeeds.
 */
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class CorrespondenceAttachmentProvider : CorrespondenceAttachmentProviderBase
    {
        internal void Delete(CorrespondenceAttachment correspondenceAttachment)
        {
            ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

            // The identifier is bound as a parameter rather than written into this text.
            string sSql = "DELETE FROM EMAIL_ATTACHMENTS WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceAttachment.Identifier);
                DataAccessService.Execute(CommandType.Text, sSql);
            }
            finally
            {
                // Clears the identifier even on failure, so it does not carry over to later
                // commands.
                DataAccessService.ClearParameters();
            }
        }


        /// <summary>
        /// This class encapsulates the query definitions and column mapping for
        /// the correspondence attachment record.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase
        {
        }
    }
}
