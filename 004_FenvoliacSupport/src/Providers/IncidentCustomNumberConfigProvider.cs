/*
 * Deletes incident custom-number configuration rows and fetches the next incident custom number
 * from a stored procedure, both through the shared DataAccessService. Each method stages
 * parameters on that service, executes, then clears the parameters in a finally block, so the next
 * call starts with an empty parameter set even if execution throws.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class IncidentCustomNumberConfigProvider : IncidentCustomNumberConfigProviderBase
    {
        #region Support Methods
        /// <summary>
        /// Deletes a IncidentCustomNumberConfig.
        /// </summary>
        /// <param name="incidentCustomNumberConfig">The <see cref="Fenvolia.cSupport.Entities.IncidentCustomNumberConfig" /> object to Delete.</param>
        internal void Delete(IncidentCustomNumberConfig incidentCustomNumberConfig)
        {
            // The argument is checked before any parameter is staged.
            ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");
            String sql = "DELETE FROM CONFIG_INCIDENT_CUSTOM_NUMBER WHERE " +
                         "ID = @identifier";

            try
            {
                // The row is matched on its identifier alone, typed by the identifier column
                // definition.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentCustomNumberConfig.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal String GetIncidentCustomNumber()
        {
            String nextCustomNumber = string.Empty;

            try
            {
                // A 15-character output parameter that the procedure fills with the next number.
                DataAccessService.AddParameter("@customNumber", ParameterDirection.Output, ParameterType.NChar, 15, String.Empty);
                DataAccessService.AddParameter("@intSourceType", ParameterDirection.Input, ParameterType.Integer, 4, Enums.CustomNumberConfigSourceType.Incident);
                DataAccessService.Execute(CommandType.StoredProcedure, "GET_NEXT_CUSTOM_NUMBER");
                // The output must be read here, before the finally block clears the parameters.
                DataAccessService.GetParameterValue("@customNumber", out nextCustomNumber);

                return nextCustomNumber;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Nested Types
        /// <summary>
        /// Adds no members; definitions such as IdentifierColumn are inherited from the base
        /// definitions.
        /// </summary>
        internal class DataDefinitions : IncidentCustomNumberConfigProviderBase.DataDefinitionsBase
        {
        } 
        #endregion
    }
}
