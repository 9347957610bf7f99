using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides data access services for <see cref="Fenvolia.cSupport.Entities.IncidentApprovalHistory"/> instances.
    /// </summary>
    internal class IncidentApprovalHistoryCollectionProvider : IncidentApprovalHistoryProviderBase
    {
        #region Data Definitions

        /// <summary>
        /// Reuses the column definitions of IncidentApprovalHistoryProvider.
        /// </summary>
        private class DataDefinitions : IncidentApprovalHistoryProvider.DataDefinitions
        {
            public DataDefinitions()
            { }
        }

        #endregion
        #region Get methods

        /// <summary>
        /// Load <see cref="IncidentApprovalHistoryCollection"/> for a given <see cref="IncidentApprovalHistoryLoadSpan"/>.
        /// </summary>
        /// <param name="loadSpan">The load span to query.</param>
        /// <returns>An instance of <see cref="IncidentApprovalHistoryCollection"/>.</returns>
        internal IncidentApprovalHistoryCollection Get(IncidentApprovalHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null); // default EntityQuery
        }

        /// <summary>
        /// Load <see cref="IncidentApprovalHistoryCollection"/> for a given <see cref="IncidentApprovalHistoryLoadSpan"/> 
        /// using a custom <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="query">The custom <see cref="EntityQuery"/> to use.</param>
        /// <param name="loadSpan">The <see cref="IncidentApprovalHistoryLoadSpan"/> that applies to the custom query (if there is any).</param>
        /// <returns>An instance of <see cref="IncidentApprovalHistoryCollection"/>.</returns>
        internal IncidentApprovalHistoryCollection Get(EntityQuery query, IncidentApprovalHistoryLoadSpan loadSpan)
        {
            // A null query is rejected here, while the single-argument overload passes null on
            // purpose to get the default query.
            if (query == null)
                throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        #region custom query get methods
        internal IncidentApprovalHistoryCollection Get(IncidentApprovalHistoryLoadSpan loadSpan, string incidentNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            // The ORDER BY sits inside the where condition and puts the newest entries first by
            // DT_CREATED; only the incident number comes from the caller.
            query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC", "INCIDENT_NUMBER",
                "DT_CREATED");

            try
            {
                // Must be added before LoadCollection runs, because the custom condition refers to
                // @number.
                DataAccessService.AddParameter("@number", DataDefinitions.IncidentNumberColumn, incidentNumber);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Cleared even if loading fails, so @number does not remain on DataAccessService
                // for later queries.
                DataAccessService.ClearParameters();
            }
        }


        #endregion

        #endregion GetMethods    
    }
}
