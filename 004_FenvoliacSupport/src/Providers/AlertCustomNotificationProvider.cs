/*
 * Deletes one alert custom notification row, matched by its identifier, through the data access
 * service by binding the identifier as a parameter and then clearing the parameters.
 */
#region

using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
    internal class AlertCustomNotificationProvider : AlertCustomNotificationProviderBase
    {
        internal class DataDefinitions : DataDefinitionsBase
        {
        }

        internal void Delete(AlertCustomNotification alertCustomNotification)
        {
            ValidateEntity(alertCustomNotification, "alertCustomNotification");

            var sql =
                @"DELETE FROM ALERT_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";

            try
            {
                // The parameter is added before Execute, which runs the SQL text with the
                // parameters then held on the service.
                DataAccessService.AddParameter(@"@identifier", DataDefinitions.IdentifierColumn,
                    alertCustomNotification.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs in finally, so a failed delete still leaves no parameter on the service for
                // its next command.
                DataAccessService.ClearParameters();
            }
        }
    }
}
