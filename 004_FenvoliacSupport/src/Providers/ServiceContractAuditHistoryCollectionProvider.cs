using System;
using System.ServiceModel;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods that allow to load collections of SERVICE_CONTRACT_AUDIT_HISTORY rows.
	/// </summary>
	internal class ServiceContractAuditHistoryCollectionProvider
		: Fenvolia.cSupport.Providers.Generated.ServiceContractAuditHistoryProviderBase
    {
        #region Methods

        /// <summary>
        /// Loads a collection of <see cref="ServiceContractAuditHistory" /> instances from the data
        /// source based on the specified relationship of the <see cref="ServiceContract" /> entity to
        /// <see cref="ServiceContractAuditHistory" />.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ServiceContractAuditHistoryLoadSpan" /> instance that identifies the relationship 
        /// of the <see cref="ServiceContract" /> entity to <see cref="ServiceContractAuditHistory" /> 
        /// to load (required).</param>
        /// <returns>A <see cref="ServiceContractAuditHistoryCollection" /> instance containing the loaded 
        /// <see cref="ServiceContractAuditHistory"/> entities.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadSpan" /> has a value of 
        /// <b>null</b>.</exception>
        internal ServiceContractAuditHistoryCollection Get(ServiceContractAuditHistoryLoadSpan loadSpan)
        {
            // Validation runs first, so a bad span fails before any query is built. The name given
            // is reported as the parameter name.
            this.ValidateLoadSpan(loadSpan, "loadSpan");
       
            // No query is passed here, so the load is driven by the span alone.
            return this.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Loads a collection of <see cref="ServiceContractAuditHistory" /> instances from the data 
        /// source based on the specified relationship of the <see cref="ServiceContract" /> entity to 
        /// <see cref="ServiceContractAuditHistory" /> and a user-defined query.
        /// </summary>
        /// <param name="query">An <see cref="EntityQuery"/> instance containing the query 
        /// parameters (required).</param>
        /// <param name="loadSpan">A <see cref="ServiceContractAuditHistoryLoadSpan" /> instance that identifies the relationship 
        /// of the <see cref="ServiceContract" /> entity to <see cref="ServiceContractAuditHistory" /> 
        /// to load (required).</param>
        /// <returns>A <see cref="ServiceContractAuditHistoryCollection" /> instance containing the loaded 
        /// <see cref="ServiceContractAuditHistory"/> entities.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="query" /> has a 
        /// value of <b>null</b>.</para>
        /// <para><paramref name="loadSpan" /> has a value of <b>null</b>.</para></exception>
        /// <remarks>The <paramref name="query" /> parameter gets passed as a WHERE clause to the
        /// query that is constructed to determine which <see cref="ServiceContractAuditHistory" />
        /// instances to return. Therefore, it should be a string that is valid in a SQL command. For
        /// more information, see the <see cref="EntityQuery"/> class.</remarks>
        internal ServiceContractAuditHistoryCollection Get(
            EntityQuery query,
            ServiceContractAuditHistoryLoadSpan loadSpan)
        {
            // The query is checked before the span, so when both are null the exception names
            // "query".
            if (null == query)
			{
                throw new ArgumentNullException("query");
            }
            
            this.ValidateLoadSpan(loadSpan, "loadSpan");
       
            return this.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Pulls the service contract audit history entries and orders them in descending order on CreatedDate.
        /// </summary>
        /// <param name="serviceContractSpan">The load span identifying the relationship to load (required).</param>
        /// <param name="entryID">The identifier of the service contract whose entries are loaded.</param>
        /// <returns>The loaded entries, most recent first.</returns>
        internal ServiceContractAuditHistoryCollection Get(
            ServiceContractAuditHistoryLoadSpan serviceContractSpan, int entryID)
        {

            // The span is checked before any parameter is added, so a failed check leaves nothing
            // on the shared parameter list.
            this.ValidateLoadSpan(serviceContractSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // Only fixed column names go into the format string, producing "ID_SERVICE_CONTRACT =
            // @serviceContractID ORDER BY DT_CREATED DESC". The contract id never enters the text;
            // it is bound as @serviceContractID. The ORDER BY travels inside the condition text
            // and gives newest-first order.
            query.CustomWhereCondition = string.Format("{0} = @serviceContractID ORDER BY {1} DESC",
            "ID_SERVICE_CONTRACT",
            "DT_CREATED");

            try
            {
                // This parameter name must match the placeholder in the condition above, or the
                // load has no value bound for it.
                this.DataAccessService.AddParameter("@serviceContractID", DataDefinitions.ServiceContractIdentifierColumn, entryID);
                return this.LoadCollection(serviceContractSpan, query);
            }
            finally
            {
                // Parameters are cleared even when the load throws, so @serviceContractID does not
                // carry over to the next command on the same data access service.
                this.DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Nested Types
        /// <summary>
        /// Provides metadata associated with the SERVICE_CONTRACT_AUDIT_HISTORY
        /// database table.
        /// </summary>
        private class DataDefinitions : ServiceContractAuditHistoryProvider.DataDefinitions
        {
        }
        #endregion
	}
}
