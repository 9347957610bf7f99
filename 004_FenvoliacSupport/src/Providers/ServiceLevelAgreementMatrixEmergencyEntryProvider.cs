using System;
using System.Data;
using System.Data.Common;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Data access for the ServiceLevelAgreementMatrixEmergencyEntry entity.
    /// </summary>
    internal class ServiceLevelAgreementMatrixEmergencyEntryProvider : ServiceLevelAgreementMatrixEmergencyEntryProviderBase
    {
        /// <summary>
        /// Deletes the specified ServiceLevelAgreementMatrixEmergencyEntry from the data source.
        /// </summary>
        /// <param name="serviceLevelAgreementMatrixEmergencyEntry">The ServiceLevelAgreementMatrixEmergencyEntry to be deleted.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a null value is passed in for a required parameter.</exception>
        internal void Delete(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
        {
            // Validation comes first, so nothing is sent to the database for an invalid entity.
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

            // This removes the row itself rather than setting PENDING_DELETION; only the row whose
            // ID matches is affected.
            string deleteCommand = "DELETE FROM SLA_MATRIX_EMERG_ENTRY WHERE ID = @identifier";

            // The identifier parameter is held on the shared DataAccessService, so the finally
            // block clears it even when Execute throws.
            try
            {
                DataAccessService.AddParameter("@identifier",
                   ServiceLevelAgreementMatrixEmergencyEntryProviderBase.DataDefinitionsBase.IdentifierColumn,
                   serviceLevelAgreementMatrixEmergencyEntry.Identifier);

                DataAccessService.Execute(CommandType.Text, deleteCommand.ToString());

            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Database level definitions for ServiceLevelAgreementMatrixEmergencyEntryProvider.
        /// </summary>
        internal new class DataDefinitions : ServiceLevelAgreementMatrixEmergencyEntryProviderBase.DataDefinitionsBase
        {
        }
    }
}
