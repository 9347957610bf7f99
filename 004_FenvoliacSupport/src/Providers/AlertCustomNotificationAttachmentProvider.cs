using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider Component class for the Generated AlertCustomNotificationAttachment class.
	/// </summary>
	internal class AlertCustomNotificationAttachmentProvider : AlertCustomNotificationAttachmentProviderBase
	{
		#region Delete Methods

        /// <summary>
        /// Deletes the passed AlertCustomNotificationAttachment from persistence storage.
        /// </summary>
        /// <param name = "alertCustomNotificationAttachment">The alertCustomNotificationAttachment required to do the delete.</param>
		internal void Delete(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
		{
            // Make sure our entity is valid.
            ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");
            // Create our DELETE statement.
            const string _sql = @"DELETE FROM ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";
            // Wrap the whole function in a try / finally to ensure the connection is closed
            // and any parameters that might have been defined in the query are cleaned out.
            try
            {
                // Add the parameters defined above.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, alertCustomNotificationAttachment.Identifier);
                // Execute the statement.
                DataAccessService.Execute(CommandType.Text, _sql.ToString());
            }
            finally
            {
                // Clear the parameters, just in case.
                DataAccessService.ClearParameters();
            }
		}
		#endregion

        #region DataDefinitions
        /// <summary>
        /// Summary description for DataDefinitions.
        /// </summary>
        internal class DataDefinitions : AlertCustomNotificationAttachmentProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// The Constructor.
            /// </summary>
            public DataDefinitions() : base()
            {
            }
        }
        #endregion
	}
}
