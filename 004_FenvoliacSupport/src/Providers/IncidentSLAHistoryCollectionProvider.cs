using System;
using System.Data.SqlClient;
using System.Text;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// A customized provider that exposes data access against the dbo.INCIDENT_SLA_HISTORY table.
    /// </summary>
    internal class IncidentSLAHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.IncidentSLAHistoryProviderBase
    {
		#region Define your DataDefinitions private type that specifies all the columns in the table

		/// <summary>
		 /// Implements a set of data definitions for the dbo.INCIDENT_SLA_HISTORY table.
        /// </summary>
		private class DataDefinitions : IncidentSLAHistoryProvider.DataDefinitions
        {
        }
		#endregion Define your DataDefinitions private type that specifies all the columns in the table

        #region Load methods

		/// <summary>
		/// Loads the <see cref="IncidentSLAHistoryCollection"/> with all the existent dbo.INCIDENT_SLA_HISTORY records supplied by the load span.
		/// </summary>
		/// <param name="loadSpan">The span that describes the range of records that should be loaded.</param>
		/// <returns>
		/// A collection of dbo.INCIDENT_SLA_HISTORY records supplied by the load span.
		/// </returns>
		/// <exception cref="Fenvolia.cSupport.Common.TransactionRequiredException">
		/// Thrown if the integrity validation is being executed outside the scope of a transaction
		/// or in the scope of a transaction that has not been explicitly declared via the use of the FenvoliaTransactionScope class. 
		/// </exception> 
		internal IncidentSLAHistoryCollection Get(IncidentSLAHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query means no filter: every record the load span allows is loaded.
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Loads all dbo.INCIDENT_SLA_HISTORY records supplied by the EntityQuery and according to the load span.
		/// </summary>
		/// <param name="query">
		/// The definition of the criteria that are being used to filter out the specified set of records.
		/// </param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>
		/// A collection of delected dbo.INCIDENT_SLA_HISTORY records supplied by the load span.
		/// </returns>
		/// <exception cref="ArgumentNullException"/>
		/// <exception cref="Fenvolia.cSupport.Common.TransactionRequiredException">
		/// Thrown if the integrity validation is being executed outside the scope of a transaction
		/// or in the scope of a transaction that has not been explicitly declared via the use of the FenvoliaTransactionScope class. 
		/// </exception>
		internal IncidentSLAHistoryCollection Get(
			EntityQuery query,
			IncidentSLAHistoryLoadSpan loadSpan)
        {
            // Unlike the overload above, a null query is an error here rather than meaning no
            // filter.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);            
		}

		
		/// <summary>
		/// Loads the history of one incident, newest entries first.
		/// </summary>
		internal IncidentSLAHistoryCollection Get(IncidentSLAHistoryLoadSpan loadSpan, string incidentNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder customWhereCondition = new StringBuilder();
            customWhereCondition.Append("INCIDENT_NUMBER = @number");
            // The sort order travels inside the where condition, so it must stay the last text
            // appended; any further predicate would land after ORDER BY.
            customWhereCondition.Append(" ORDER BY DT_CREATED DESC");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = customWhereCondition.ToString();
			
			try
			{
                // Added before loading because the condition refers to @number.
                DataAccessService.AddParameter("@number", DataDefinitions.IncidentNumberColumn, incidentNumber);                
                return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Clears @number even if loading throws, so it cannot leak into a later command on
				// the shared service.
				DataAccessService.ClearParameters();
			}

		}



		#endregion Load methods
    }
}
