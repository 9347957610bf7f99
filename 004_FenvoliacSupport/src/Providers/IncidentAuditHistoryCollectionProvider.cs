namespace Fenvolia.cSupport.Providers
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;

    /// <summary>
    /// This class handles all functionality concerning <see cref='Entities.IncidentAuditHistory'/> collections.
    /// </summary>
    internal class IncidentAuditHistoryCollectionProvider : IncidentAuditHistoryProviderBase
    {
        
        /// <summary>
        /// Returns a newly created <see cref="IncidentAuditHistoryCollection"/> instance, filled with the <see cref="IncidentAuditHistory" /> instances which match the specified condition(s).
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref='IncidentAuditHistoryLoadSpan'/>, specifying what (related) entities should be retrieved along with this entity.</param>
        /// <returns>An instance of <see cref="IncidentAuditHistoryCollection"/> with all matching <see cref="IncidentAuditHistory" /> instances.</returns>
        internal IncidentAuditHistoryCollection Get(IncidentAuditHistoryLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            // The cast gives the null literal the EntityQuery type so the call binds to the
            // overload taking a query, and no query conditions are passed.
            return this.LoadCollection(loadSpan, (EntityQuery)null);
        }
        
        /// <summary>
        /// Returns a newly created <see cref="IncidentAuditHistoryCollection"/> instance, filled with the <see cref="IncidentAuditHistory" /> instances which match the specified condition(s).
        /// </summary>
        /// <param name="query">An instance of <see cref="EntityQuery" />, to specify conditions for object which should be retrieved.</param>
        /// <param name="loadSpan">An instance of <see cref='IncidentAuditHistoryLoadSpan'/>, specifying what (related) entities should be retrieved along with this entity.</param>
        /// <returns>An instance of <see cref="IncidentAuditHistoryCollection"/> with all matching <see cref="IncidentAuditHistory" /> instances.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="query" /> is null.</exception>
        internal IncidentAuditHistoryCollection Get(EntityQuery query, IncidentAuditHistoryLoadSpan loadSpan)
        {
            // A null query is rejected here. Only the overload without a query passes null on
            // purpose.
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }
            
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return this.LoadCollection(loadSpan, query);
        }
        
        
        
        /// <summary>
        /// Returns a newly created <see cref="IncidentAuditHistoryCollection"/> instance, filled with the <see cref="IncidentAuditHistory" /> instances
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref='IncidentAuditHistoryLoadSpan'/>, specifying what (related) entities should be retrieved along with this entity.</param>
        /// <param name="incidentNumber">The specified value for the <see cref="IncidentAuditHistory.IncidentNumber" /> property.</param>
        /// <returns>An instance of <see cref="IncidentAuditHistoryCollection"/> with all matching <see cref="IncidentAuditHistory" /> instances.</returns>
        internal IncidentAuditHistoryCollection Get(IncidentAuditHistoryLoadSpan loadSpan, string incidentNumber)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = string.Format("{0} = @number", "INCIDENT_NUMBER");
            try
            {
                // The incident number is bound as a parameter rather than written into the
                // condition text, and its name must match @number in the condition above.
                this.DataAccessService.AddParameter("@number", DataDefinitions.IncidentNumberColumn, incidentNumber);
                return this.LoadCollection(loadSpan, query);
            }
            finally
            {
                // Parameters stay on the shared data access service until cleared, so clearing in
                // finally keeps @number from reaching the next command, even when loading throws.
                this.DataAccessService.ClearParameters();
            }
        }
        
        
        #region DataDefinitions
        /// <summary>
        /// This empty subclass reuses the column definitions, such as IncidentNumberColumn, from
        /// the provider's definitions.
        /// </summary>
        private class DataDefinitions : IncidentAuditHistoryProvider.DataDefinitions
        {
        }
        
        #endregion
        
    }
    
}
