using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides access to a collection of KnowledgeEntryAuditHistory instances.
	/// </summary>
	/// <remarks>
	/// This provider class is used to provide data to the business layer.
	/// </remarks>
	internal class KnowledgeEntryAuditHistoryCollectionProvider : KnowledgeEntryAuditHistoryProviderBase
	{
		#region GetKnowledgeEntryAuditHistories

		/// <summary>
		/// Gets a collection of KnowledgeEntryAuditHistory instances.
		/// </summary>
		/// <param name="loadSpan">The collection of enumerated values which identify which properties to eager load.</param>
		/// <returns>A collection of KnowledgeEntryAuditHistory instances.</returns>
		internal KnowledgeEntryAuditHistoryCollection Get(KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passing a null query loads every audit record with no filtering or ordering.
			return LoadCollection(loadSpan, null);
		}

		#endregion

		#region GetKnowledgeEntryAuditHistoryCollection

		/// <summary>
		/// Gets a collection of KnowledgeEntryAuditHistory instances using the specified query.
		/// </summary>
		/// <param name="query">An instance of a EntityQuery class which specifies the filtering and sorting for the retrieve operation.</param>
		/// <param name="loadSpan">The collection of enumerated values which identify which properties to eager load.</param>
		/// <returns>A collection of KnowledgeEntryAuditHistory instances.</returns>
		internal KnowledgeEntryAuditHistoryCollection Get(EntityQuery query, KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			// Unlike the unfiltered overload, a null query is rejected here rather than meaning
			// "load all".
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		#endregion

		#region GetByKnowledgeEntry

		/// <summary>
		/// Gets a collection of KnowledgeEntryAuditHistory instances based on the provided identifier.
		/// </summary>
		/// <param name="loadSpan">The collection of enumerated values which identify which properties to eager load.</param>
		/// <param name="knowledgeID">The identifier of the knowledge entry whose audit history is retrieved.</param>
		/// <returns>A collection of KnowledgeEntryAuditHistory instances, newest first.</returns>
		internal KnowledgeEntryAuditHistoryCollection Get(KnowledgeEntryAuditHistoryLoadSpan loadSpan, int knowledgeID)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// The ORDER BY is appended inside the where condition, so records come back newest
			// first by DT_CREATED. The @knowledgeID name must match the parameter added below.
			query.CustomWhereCondition = String.Format("{0} = @knowledgeID ORDER BY {1} DESC", 
				"ID_KBASE",
				"DT_CREATED");
			try
			{
				DataAccessService.AddParameter("@knowledgeID", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, knowledgeID);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Clearing in finally removes the parameter even when loading throws, so it is not
				// left for a later command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Other

		private class DataDefinitions : KnowledgeEntryAuditHistoryProvider.DataDefinitions
		{
		}

		#endregion
	}  // End of class
}  // End of namespace
