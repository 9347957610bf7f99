#region

using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides the capability to query the database based on the provided parameters.
	/// </summary>
	internal class ServiceContractCorrespondenceHistoryCollectionProvider : ServiceContractCorrespondenceHistoryProviderBase
	{
		#region Operational Methods

		#region Get

		/// <summary>
		/// Queries the database to find all rows and returns a collection where each entry represents a row..
		/// </summary>
		/// <param name="loadSpan">The span of data that is desired in the collection.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">Raised when <paramref name="loadSpan"/> is null.</exception>
		internal ServiceContractCorrespondenceHistoryCollection Get(ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Query the database with the interpreted parameters to find matching rows and return a collection where each entry represents a row.
		/// </summary>
		/// <param name="query">An interpretation of the query.</param>
		/// <param name="loadSpan">The span of data that is desired in the collection.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">Raised when <paramref name="loadSpan"/> or <paramref name="query"/> is null.</exception>
		internal ServiceContractCorrespondenceHistoryCollection Get(EntityQuery query, ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Checked before the load span, so a call with both arguments null reports "query".
			if (query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Queries the database to find matching items and returns a collection where each entry represents a row.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">Raised when <paramref name="serviceContractSpan"/> is null.</exception>
		internal ServiceContractCorrespondenceHistoryCollection Get(ServiceContractCorrespondenceHistoryLoadSpan serviceContractSpan, int entryID)
		{
			ValidateLoadSpan(serviceContractSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// The ordering is carried in the custom condition, so rows come back newest DT_CREATED
			// first; the parameter name must match the one added below.
			query.CustomWhereCondition = String.Format("{0} = @serviceContractID ORDER BY {1} DESC", "ID_SERVICE_CONTRACT", "DT_CREATED");

			// Parameters are held on DataAccessService, so they are cleared in finally even when
			// loading throws; otherwise the next command would still carry @serviceContractID.
			try
			{
				// entryID is bound as the service contract identifier, so this returns every
				// history row of that contract.
				DataAccessService.AddParameter("@serviceContractID", DataDefinitions.ServiceContractIdentifierColumn, entryID);
				return LoadCollection(serviceContractSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Empty subclass that reuses the column definitions of
		/// ServiceContractCorrespondenceHistoryProvider.
		/// </summary>
		private class DataDefinitions : ServiceContractCorrespondenceHistoryProvider.DataDefinitions
		{
		}
	}
}
