#region Using Directives
using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the SoftwareLicenseAuditHistory entity collections.
	/// </summary>
	internal class SoftwareLicenseAuditHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.SoftwareLicenseAuditHistoryProviderBase
	{

		/// <summary>
		/// Gets a collection of SoftwareLicenseAuditHistory objects.
		/// </summary>
		/// <remarks>
		/// Data is retrieved through an open connection.
		/// </remarks>
		/// <param name="loadSpan">Level of data to be loaded.</param>
		internal SoftwareLicenseAuditHistoryCollection Get(SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan,"loadSpan");

			// A null query loads every record without a filter.
			return this.LoadCollection(loadSpan,null);
		}

		/// <summary>
		/// Gets a collection of SoftwareLicenseAuditHistory objects.
		/// </summary>
		/// <remarks>
		/// Data is retrieved through an open connection.
		/// </remarks>
		/// <param name="loadSpan">Level of data to be loaded.</param>
		internal SoftwareLicenseAuditHistoryCollection Get(EntityQuery query, SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			// Null is refused here because the caller's query is the only filter this overload
			// applies.
			if (query == null)
			{
				throw(new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan,"loadSpan");
			return this.LoadCollection(loadSpan,query);
		}

		/// <summary>
		/// Gets a collection of SoftwareLicenseAuditHistory objects based on the value of the given identifier.
		/// </summary>
		/// <remarks>
		/// Data is retrieved through an open connection.
		/// </remarks>
		/// <param name="loadSpan">Level of data to be loaded.</param>
		/// <param name="identifier">Identifier of the collection to be loaded.</param>
		internal SoftwareLicenseAuditHistoryCollection Get(SoftwareLicenseAuditHistoryLoadSpan loadSpan, int identifier)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// The ordering rides inside the custom where text, so records for the license come
			// newest first by DT_CREATED; the identifier stays a bound parameter and is never
			// formatted into the text.
			query.CustomWhereCondition = string.Format("{0} = @identifier ORDER BY {1} DESC", "ID_SOFTWARE_LICENSE", "DT_CREATED");
			try
			{
				DataAccessService.AddParameter("@identifier", SoftwareLicenseAuditHistoryProviderBase.DataDefinitionsBase.SoftwareLicenseIdentifierColumn, identifier);
				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters live on the shared data access service, so they are cleared even when
				// loading throws; otherwise @identifier would be added to the next command.
				DataAccessService.ClearParameters();
			}
		}

		#region Data Definitions class

		/// <summary>
		/// Contains data definitions specific for this entity.
		/// </summary>
		private class DataDefinitions : Fenvolia.cSupport.Providers.SoftwareLicenseAuditHistoryProvider.DataDefinitions
		{
		}
		#endregion		

	}

}
