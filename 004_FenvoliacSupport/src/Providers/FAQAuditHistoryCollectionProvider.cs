/*
 * Loads FAQAuditHistory collections through the base class's LoadCollection in one of three ways:
 * with no filter, with a caller-supplied EntityQuery, or for a single FAQ entry. The per-entry
 * lookup binds its value as a parameter on DataAccessService before loading and clears it
 * afterwards.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// The Provider that generates collections of FAQAuditHistory objects. 
	/// </summary>
	internal class FAQAuditHistoryCollectionProvider : Generated.FAQAuditHistoryProviderBase
	{
		/// <summary>
		/// Gets all entries.
		/// </summary>
		internal FAQAuditHistoryCollection Get(FAQAuditHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		internal FAQAuditHistoryCollection Get(EntityQuery query, FAQAuditHistoryLoadSpan loadSpan)
		{
			if (query == null) { throw new ArgumentNullException("query"); }

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal FAQAuditHistoryCollection Get(FAQAuditHistoryLoadSpan faqSpan, int entryID)
		{
			ValidateLoadSpan(faqSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Yields "ID_FAQ = @faqID ORDER BY DT_CREATED DESC", so the rows for the entry come
			// newest first.
			query.CustomWhereCondition = String.Format("{0} = @faqID ORDER BY {1} DESC", "ID_FAQ", "DT_CREATED");
			
			try
			{
				DataAccessService.AddParameter("@faqID", DataDefinitionsBase.FAQEntryIdentifierColumn, entryID);

				return LoadCollection(faqSpan, query);
			}
			finally
			{
				// Runs even if loading throws, so the @faqID parameter is not left on
				// DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		#region DataDefinitions Class

		private class DataDefinitions : FAQAuditHistoryProvider.DataDefinitions
		{
		}

		#endregion
	}
}
