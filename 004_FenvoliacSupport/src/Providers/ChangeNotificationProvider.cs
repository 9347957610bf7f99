using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// A default data access provider for managing CRUD operations of the
    /// ChangeNotification object in the Business Object Layer.
    /// </summary>
    internal class ChangeNotificationProvider : ChangeNotificationProviderBase
    {
        #region Delete operations

        /// <summary>
        /// Removes the specified ChangeNotification object from the database.
        /// </summary>
        /// <param name="changeNotification">
        /// The ChangeNotification object to remove from the database.
        /// </param>
        internal void Delete(ChangeNotification changeNotification)
        {
            ValidateEntity(changeNotification, "changeNotification");
            
            string sqlQuery = "DELETE FROM CHANGE_NOTIFY_QUEUE WHERE ID = @identifier";
            try
            {
                // The identifier is bound as a parameter rather than written into the statement
                // text, so its value never changes the SQL itself.
                DataAccessService.AddParameter("@identifier",
                    ChangeNotificationProviderBase.DataDefinitionsBase.IdentifierColumn,
                    changeNotification.Identifier);
                DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
            }
            finally
            {
                // Parameters accumulate on the data access service, so they are cleared even when
                // Execute throws; otherwise a later command could receive @identifier.
                DataAccessService.ClearParameters();
            }
        }

        #endregion
        
        #region Inner Classes

        internal class DataDefinitions : DataDefinitionsBase
        {
        }

        #endregion
    }
}
