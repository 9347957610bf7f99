namespace Fenvolia.cSupport.Providers
{
    using System;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;


    /// <summary>
    /// This class provides basic data access methods
    /// for the <see cref="RepWorkHistory" /> entity.
    /// </summary>
    internal class RepWorkHistoryCollectionProvider : RepWorkHistoryProviderBase
    {
        #region Load Collection Methods
        /// <summary>
        /// Loads the entries without any query, so no filter or ordering is applied here.
        /// </summary>
        internal RepWorkHistoryCollection Get(RepWorkHistoryLoadSpan loadSpan)
        {
            // Validation.
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Returns the database data as a <see cref="RepWorkHistoryCollection" />
        /// using the specified <see cref="EntityQuery" />,
        /// and <see cref="RepWorkHistoryLoadSpan"/> values.
        /// </summary>
        internal RepWorkHistoryCollection Get(EntityQuery query, RepWorkHistoryLoadSpan loadSpan)
        {
            // Validation.
            if (query == null)
                throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Returns the database data as a <see cref="RepWorkHistoryCollection" />
        /// using <see cref="RepWorkHistoryLoadSpan"/> values.
        /// </summary>
        internal RepWorkHistoryCollection Get(RepWorkHistoryLoadSpan loadSpan, string incidentNumber)
        {
            // Validation.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Assemble query...
            EntityQuery query = new EntityQuery();
            // The ORDER BY rides inside the custom condition, so rows come back newest DT_CREATED
            // first; the incident number itself is only bound through @number.
            query.CustomWhereCondition = String.Format("{0} = @number ORDER BY {1} DESC",
                "INCIDENT_NUMBER", "DT_CREATED");

            // Load collection...
            try
            {
                // @number must be registered before LoadCollection runs, since the condition
                // refers to it.
                DataAccessService.AddParameter("@number", DataDefinitions.IncidentNumberColumn, incidentNumber);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Cleared even when loading throws, so @number does not linger into the next
                // command.
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Data Definitions
        private class DataDefinitions : RepWorkHistoryProvider.DataDefinitions
        {
        }
        #endregion
    }
}
