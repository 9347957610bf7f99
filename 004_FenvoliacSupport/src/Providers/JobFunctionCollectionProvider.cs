/*
 * Loads JobFunction collections by adding filters on top of the base provider's LoadCollection. It
 * can exclude rows flagged PENDING_DELETION, restrict rows to a cost center through the
 * COST_CENTER_JOB_FUNCTIONS link table, or count rows. The cost-center methods add @costCenterId
 * to the shared DataAccessService parameters before loading and clear them in finally, so the
 * parameter exists when the SELECT executes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection Provider for the JobFunction Entity
	/// </summary>
	internal class JobFunctionCollectionProvider : JobFunctionProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Definitions of the data elements of the JobFunctions table.
		/// </summary>
		class DataDefinitions : JobFunctionProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}

		}

		#endregion DataDefinitions

		/// <param name="loadSpan">JobFunctionLoadSpan that defines how the object is to be loaded</param>
		/// <returns>DataTransferObjects.JobFunctionCollection instance loaded with the data from the database.</returns>
		internal JobFunctionCollection Get(JobFunctionLoadSpan loadSpan, bool includePendingDeletion)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			EntityQuery entityQuery = null;
			// With includePendingDeletion false, a new query carries the PENDING_DELETION != 1
			// filter. Otherwise a null query is passed, which loads every row with a timeout of
			// 30.
			if(!includePendingDeletion)
			{
				entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			return this.LoadCollection(loadSpan, entityQuery);
		}


		/// <param name="query">Query containing the desired where clause.</param>
		/// <param name="loadSpan">JobFunctionLoadSpan that defines how the DataTransferObject objects in the collection are to be loaded.</param>
		internal JobFunctionCollection Get(EntityQuery query, JobFunctionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The caller's condition is wrapped in parentheses so that an OR inside it cannot
			// escape the added filter; "A OR B" becomes "(A OR B) AND
			// JOB_FUNCTIONS.PENDING_DELETION != 1". CustomWhereCondition must not be null here
			// because its Length is read. The caller's query object is changed.
			if(!includePendingDeletion)
			{
				string sqlWhere = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				if(query.CustomWhereCondition.Length > 0)
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, sqlWhere);
				else
					query.CustomWhereCondition = sqlWhere;
			}

			return this.LoadCollection(loadSpan, query);
		}

		internal JobFunctionCollection Get(JobFunctionLoadSpan loadSpan, CostCenter costCenter)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			try
			{
				query.SortExpression = "Name";

				// The inner join limits rows to job functions linked to the cost center, and no
				// pending-deletion filter is applied. Sorting by "Name" relies on
				// ResolvePropertyName accepting that name.
				query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}", "COST_CENTER_JOB_FUNCTIONS", "ID_JOB_FUNCTION", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));

				query.CustomWhereCondition = string.Format(" {0}.{1} = @costCenterId", "COST_CENTER_JOB_FUNCTIONS", "ID_COST_CENTER");

				DataAccessService.AddParameter("@costCenterId", JobFunctionProvider.DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifierColumn, costCenter.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}


		/// <param name="loadSpan">JobFunctionLoadSpan that defines how the object is to be loaded.</param>
		internal JobFunctionCollection GetAll(JobFunctionLoadSpan loadSpan, CostCenter costCenter)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

			try
			{
				query.SortExpression = "Name";

				// Selects job functions linked to the cost center OR any row whose
				// PENDING_DELETION is 0. Linked rows therefore appear even when flagged, and
				// unflagged rows appear regardless of cost center.
				query.CustomWhereCondition = string.Format(" {0} IN (SELECT {1} FROM {2} WHERE {3} = @costCenterId) OR {4}.{5} = 0", 
					DataDefinitionsBase.Identifier, 
					"ID_JOB_FUNCTION", 
					"COST_CENTER_JOB_FUNCTIONS", 
					"ID_COST_CENTER",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.PendingDeletion);

				DataAccessService.AddParameter("@costCenterId", JobFunctionProvider.DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifierColumn, costCenter.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal int GetCount()
		{
			try
			{
				// Counts only rows with PENDING_DELETION = 0, with no timeout argument and no
				// other filters. The finally block clears parameters even though none are added
				// here.
				string sql = string.Format("SELECT COUNT({0}.{1}) FROM {0} WHERE {0}.{2} = 0", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier, DataDefinitionsBase.PendingDeletion);

				return (int)(DataAccessService.ExecuteScalar(CommandType.Text, sql));
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
	}
}
