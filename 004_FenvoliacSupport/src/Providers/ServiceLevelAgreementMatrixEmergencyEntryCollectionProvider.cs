using System;
using System.Data.Common;
using System.Text;



using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Loads emergency entries in bulk; every filter is expressed as a custom where condition
    /// handed to LoadCollection.
    /// </summary>
    internal class ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider : ServiceLevelAgreementMatrixEmergencyEntryProviderBase
    {
        /// <summary>
        /// Loads collection of ServiceLevelAgreementMatrixEmergencyEntries from the datasource.
        /// </summary>
        /// <param name="loadSpan">Desired span to load on the ServiceLevelAgreementMatrixEmergencyEntry for eager loading.</param>
        /// <param name="includePendingDeletion">Flag to optionally request that matching entities that are flagged for deletion pending save be included in search results.</param>
        /// <returns>Collection of ServiceLevelAgreementMatrixEmergencyEntryCollection objects from the data source, or an empty collection if none can be found.</returns>
        internal ServiceLevelAgreementMatrixEmergencyEntryCollection Get(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query applies no filter, so entries flagged for deletion are returned too.
            EntityQuery query = null;
            if (includePendingDeletion == false)
            {
                // entities flagged for deletion are to be filtered out -- generate a query to do that
                query = new EntityQuery();

                // Rows whose PENDING_DELETION is 1 are left out; the column is qualified with the
                // table name.
                query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "SLA_MATRIX_EMERG_ENTRY",
                                                                          "PENDING_DELETION");
            }
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads collection of ServiceLevelAgreementMatrixEmergencyEntries from the datasource.
        /// </summary>
        /// <param name="query">Comparison operations for query.</param>
        /// <param name="loadSpan">Desired span to load on the ServiceLevelAgreementMatrixEmergencyEntry for eager loading.</param>
        /// <param name="includePendingDeletion">Flag to optionally request that matching entities that are flagged for deletion pending save be included in search results.</param>
        /// <returns>Collection of ServiceLevelAgreementMatrixEmergencyEntryCollection objects from the data source, or an empty collection if none can be found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when a null value is passed in for a required parameter.</exception>
        internal ServiceLevelAgreementMatrixEmergencyEntryCollection Get(EntityQuery query, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The query is required because the deletion filter is appended to its condition.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The caller's query object is changed in place, so passing the same query here twice
            // appends the clause twice.
            if (includePendingDeletion == false)
            {
                // entities flagged for deletion are to be filtered out -- generate a query to do that
                string pendingClause = string.Format(" {0}.{1} != 1 ", "SLA_MATRIX_EMERG_ENTRY",
                                                                          "PENDING_DELETION");

                // appending pending deletion clause to custom where condition
                if (query.CustomWhereCondition.Length > 0)
                {
                    // The existing condition is joined with AND, e.g. "A = 1" becomes "(A = 1) AND
                    // SLA_MATRIX_EMERG_ENTRY.PENDING_DELETION != 1 ".
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, pendingClause);
                }
                else
                {
                    query.CustomWhereCondition = pendingClause;
                }
            }
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets SLA matrix emergency entries for the sepcified SLA matrix.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="includePendingDeletion">if set to <c>true</c> [include pending deletion].</param>
        /// <param name="slaMatrixID">The SLA matrix id.</param>
        internal ServiceLevelAgreementMatrixEmergencyEntryCollection GetEntriesForMatrix(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan,
                                                                       bool includePendingDeletion, int slaMatrixID)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder customWhereClause = new StringBuilder();

            // The matrix id is bound through @slaMatrixID rather than formatted into the text.
            customWhereClause.AppendFormat("{0} = @slaMatrixID", "SLA_MATRIX_ID");

            if (includePendingDeletion == false)
            {
                 customWhereClause.AppendFormat(" AND {0} != 1", "PENDING_DELETION");
            }

            EntityQuery query = new EntityQuery();

            query.CustomWhereCondition = customWhereClause.ToString();

            // Parameters live on the shared DataAccessService, so they must be cleared even if
            // loading throws, or they would be sent with the next command.
            try
            {
                // This must happen before LoadCollection, because the condition already refers to
                // @slaMatrixID.
                DataAccessService.AddParameter("@slaMatrixID", ServiceLevelAgreementMatrixEmergencyEntryProviderBase.DataDefinitionsBase.SlaMatrixIdColumn,
                                               slaMatrixID);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Database level definitions for ServiceLevelAgreementMatrixEmergencyEntryCollectionProvider.
        /// </summary>
        private new class DataDefinitions : ServiceLevelAgreementMatrixEmergencyEntryProvider.DataDefinitions
        {
        }
    }
}
