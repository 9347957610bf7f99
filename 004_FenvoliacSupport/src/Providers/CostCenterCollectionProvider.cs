using System;
using System.Data;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
        internal class CostCenterCollectionProvider : CostCenterProviderBase
	{
		/// <summary>
		/// Returns a CostCenterCollection containing the records from the database, leaving out pending deletion records unless requested.
		/// </summary>
		/// <returns>A CostCenterCollection.</returns>
		internal CostCenterCollection Get(CostCenterLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Including pending deletions needs no filter, so the query stays null and
			// LoadCollection falls back to a timeout of 30.
			EntityQuery query = null;
			if (!includePendingDeletion)
			{
				query = new EntityQuery();
				query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "COST_CENTERS", "PENDING_DELETION");
			}
			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns a CostCenterCollection instance based on the supplied EntityQuery parameter to drive its data source.
		/// </summary>
		/// <returns>CostCenterCollection</returns>
		internal CostCenterCollection Get(EntityQuery query, CostCenterLoadSpan loadSpan, bool includePendingDeletion)
		{
			// This overload requires a query because it merges the pending-deletion filter into
			// it.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			if (!includePendingDeletion)
			{
				// The filter is appended to the caller's query object itself, not to a copy.
				string notPendingDeletionCondition = string.Format(" {0}.{1} != 1 ", "COST_CENTERS", "PENDING_DELETION");
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, notPendingDeletionCondition);
				}
				else
				{
					query.CustomWhereCondition = notPendingDeletionCondition;
				}
			}

			return LoadCollection(loadSpan, query);
		}
		/// <summary>
		/// Returns a non-pending deletion count of CostCenters from the database.
		/// </summary>		
		internal int GetCount()
		{
			try
			{
				// "= 0" leaves out both rows pending deletion and rows whose PENDING_DELETION is
				// NULL, matching the "!= 1" filters elsewhere.
				string selectStatement = string.Format("SELECT COUNT({0}.{1}) FROM {0} WHERE {0}.{2} = 0"
					, "COST_CENTERS", "ID", "PENDING_DELETION");

				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Contains definitional information about the database table "COST_CENTERS" and its corresponding fields that is to be accessed.
        /// By extending the Base providers.
        /// </summary>
        private class DataDefinitions : CostCenterProviderBase.DataDefinitionsBase
        {

        }
    }
}
