using System;
using System.Data.SqlTypes;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class is used to load a collection of IncidentCorrespondenceHistory objects.
	/// </summary>
	internal class IncidentCorrespondenceHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.IncidentCorrespondenceHistoryProviderBase
	{
		#region Get methods

		/// <summary>
		/// This method is used to load a collection of IncidentCorrespondenceHistory objects from the database with a limited number of fields.
		/// </summary>
		/// <param name="loadSpan">An IncidentCorrespondenceHistoryLoadSpan enumeration.</param>
		/// <returns>An IncidentCorrespondenceHistoryCollection object with a limited number of fields.</returns>
		internal IncidentCorrespondenceHistoryCollection Get(IncidentCorrespondenceHistoryLoadSpan loadSpan)
		{
			// The load span is checked before any query is built, so an invalid span fails here
			// rather than during the load.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query means no filter, so every history record is loaded.
			return this.LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// This method is used to load a collection of IncidentCorrespondenceHistory objects from the database with a limited number of fields.
		/// </summary>
		/// <param name="query">An EntityQuery object.</param>
		/// <param name="loadSpan">An IncidentCorrespondenceHistoryLoadSpan enumeration.</param>
		/// <returns>An IncidentCorrespondenceHistoryCollection object with a limited number of fields.</returns>
		internal IncidentCorrespondenceHistoryCollection Get(EntityQuery query, IncidentCorrespondenceHistoryLoadSpan loadSpan)
		{
			// A null query would silently load every record here, so it is rejected rather than
			// passed on.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// This method is used to load a collection of IncidentCorrespondenceHistory objects with a given incident.
		/// </summary>
		/// <param name="loadSpan">An IncidentCorrespondenceHistoryLoadSpan enumeration.</param>
		/// <param name="incidentNumber">The incident number to query with.</param>
		/// <returns>An IncidentCorrespondenceHistoryCollection object with a limited number of fields.</returns>
		internal IncidentCorrespondenceHistoryCollection Get(IncidentCorrespondenceHistoryLoadSpan loadSpan, string incidentNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Only the column name is formatted into the condition. The incident number goes in
			// through the @number parameter.
			query.CustomWhereCondition = String.Format("{0} = @number", "INCIDENT_NUMBER");

			try
			{
				// This name must match the @number placeholder in the custom where condition.
				DataAccessService.AddParameter("@number", DataDefinitions.IncidentNumberColumn, incidentNumber);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// The parameter is cleared even when loading fails, so it is not left behind for
				// the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Helper entities

		/// <summary>
		/// Inherits the provider's column definitions, so the IncidentNumberColumn used above comes
		/// from a single place.
		/// </summary>
		private class DataDefinitions : IncidentCorrespondenceHistoryProvider.DataDefinitions
		{
			public DataDefinitions()
			{ }
		}

		#endregion
	}
}
