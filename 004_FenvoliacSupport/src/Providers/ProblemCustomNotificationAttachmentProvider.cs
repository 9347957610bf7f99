using System.Data;
using System.Transactions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Provides a layer for manipulating data pertaining to <br />
    /// ProblemCustomNotificationAttachment entities.
    /// </summary>
    internal class ProblemCustomNotificationAttachmentProvider
    : ProblemCustomNotificationAttachmentProviderBase {
        /// <summary>
        /// Deletes the problem custom notification attachment entity.
        /// </summary>
        /// <param name="problemCustomNotificationAttachment">
        /// The problem custom notification attachment entity to be deleted.
        /// </param>
        internal void Delete(
            ProblemCustomNotificationAttachment problemCustomNotificationAttachment) {
            // Validated before any parameter is added, so an invalid entity throws with nothing
            // left to clear.
            ValidateEntity(
                problemCustomNotificationAttachment,
                "problemCustomNotificationAttachment");

            string sql = "DELETE FROM " +
                "PROBLEM_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE " +
                "ID = @identifier";

            try {
                // The identifier is bound as a typed parameter using the column definition instead
                // of being concatenated into the SQL.
                DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitions.IdentifierColumn,
                    problemCustomNotificationAttachment.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            } finally {
                // Runs even when Execute throws, so later commands never inherit @identifier.
                DataAccessService.ClearParameters();
            }
        }

        #region Nested Classes

        /// <summary>
        /// Internal so the collection provider's nested class can derive from it.
        /// </summary>
        internal class DataDefinitions
        : ProblemCustomNotificationAttachmentProviderBase.DataDefinitionsBase {
            public DataDefinitions() {
            }
        };
        #endregion
    }
}
