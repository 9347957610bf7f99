/*
 * Deletes a single SLA_MATRIX row by its ID with a parameterized DELETE. The entity's Identifier
 * is bound on the shared DataAccessService, and its parameters are cleared in finally whether or
 * not the command succeeds. The nested DataDefinitions class makes the generated base's column
 * definitions available under this provider's name.
 */
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ServiceLevelAgreementMatrixProvider : Fenvolia.cSupport.Providers.Generated.ServiceLevelAgreementMatrixProviderBase
	{
        #region data definitions

        /// <summary>
        /// The new modifier hides the base's nested class, and the collection provider's
        /// DataDefinitions derives from this one.
        /// </summary>
        internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase
        {
        }

        #endregion data definitions

		#region custom methods

        /// <summary>
        /// Removes the row outright instead of marking it through PENDING_DELETION.
        /// </summary>
        internal void Delete(ServiceLevelAgreementMatrix serviceLevelAgreementMatrix)
        {
            ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");

            string sql = "DELETE FROM SLA_MATRIX WHERE ID = @identifier";
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceLevelAgreementMatrix.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		#endregion custom methods
    }
}
