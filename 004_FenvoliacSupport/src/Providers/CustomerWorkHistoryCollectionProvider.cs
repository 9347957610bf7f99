using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides functionality for interacting with CustomerWorkHistoryCollection objects.
	/// </summary>
	internal class CustomerWorkHistoryCollectionProvider : CustomerWorkHistoryProviderBase
	{
		/// <summary>
		/// Returns the collction from the database matching the given load span.
		/// </summary>
		internal CustomerWorkHistoryCollection Get(CustomerWorkHistoryLoadSpan loadSpan)
		{
			// A load span is required; without a query no filter is passed, so the rows returned
			// depend only on the load span.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Returns the collection from the database matching the given load span and entity query.
		/// </summary>
		internal CustomerWorkHistoryCollection Get(EntityQuery query, CustomerWorkHistoryLoadSpan loadSpan)
		{
			// This overload requires a query. To load without a filter, use the load-span-only
			// overload.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns the collction from the database matching the given load span for the specified incident number, newest first.
		/// </summary>
		internal CustomerWorkHistoryCollection Get(CustomerWorkHistoryLoadSpan loadSpan, string incidentNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			EntityQuery query = new EntityQuery();
            // The ORDER BY is carried inside the custom where condition, so the generated WHERE
            // clause ends with the sort and rows come back newest DT_CREATED first.
            query.CustomWhereCondition = String.Format("{0} = @number ORDER BY {1} DESC", "INCIDENT_NUMBER", "DT_CREATED");
			try
			{
				DataAccessService.AddParameter("@number", CustomerWorkHistoryProvider.DataDefinitionsBase.IncidentNumberColumn, incidentNumber);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// @number lives on the shared data access service, so it is cleared even when the
				// load throws and cannot leak into the next command.
				DataAccessService.ClearParameters();
			}
		}

		#region Data Definitions
		/// <summary>
		/// Contains constants for the underlying Table, Views, and 
		/// Stored Procedures in addition to their columns used by this provider.
		/// </summary>
		private class DataDefinitions : CustomerWorkHistoryProvider.DataDefinitions
		{
		}
		#endregion Data Definitions
	}
}
