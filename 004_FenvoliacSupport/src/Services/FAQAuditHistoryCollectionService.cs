using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer for FAQAuditHistoryCollection.
	/// </summary>
	public class FAQAuditHistoryCollectionService : ServiceBase
	{
		#region ACTIVE CLASS OVERRIDE METHODS

		/// <summary>
		/// Private to prevent direct instantiation of type.
		/// </summary>
		private FAQAuditHistoryCollectionService()
		{
		}

		#endregion

		#region ACTIVE CLASS METHODS

		/// <summary>
		/// Performs a generic select into a <see cref="FAQAuditHistoryCollection"/>. 
		/// Be wary of loading all FAQAuditHistorys as there may potentially be a large amount of data returned.
		/// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <returns>A collection of <see cref="FAQAuditHistoryCollection"/>.</returns>
		public static FAQAuditHistoryCollection Get(FAQAuditHistoryLoadSpan loadSpan)
		{
			// With no query, every audit history row is loaded with whatever the span asks for.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FAQAuditHistoryCollectionProvider provider = new FAQAuditHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Performs a generic select into a <see cref="FAQAuditHistoryCollection"/>.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <returns>A collection of <see cref="FAQAuditHistoryCollection"/>.</returns>
		public static FAQAuditHistoryCollection Get(EntityQuery query, FAQAuditHistoryLoadSpan loadSpan)
		{
			// The query is required for this overload. The count methods accept null instead.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (FAQAuditHistoryCollectionProvider provider = new FAQAuditHistoryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Returns the number of rows in the FAQAuditHistory table
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			// A null query is passed to the provider for the table-wide count.
			return GetCount(null);
		}

		/// <summary>
		/// Executes a query to find the count.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			// A count needs no load span, so nothing is validated before the provider is opened.
			using (FAQAuditHistoryCollectionProvider provider = new FAQAuditHistoryCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}


        /// <summary>
        /// Returns the audit history that the provider selects by entryID. Only the load span is
        /// checked, and the id is passed on as given.
        /// </summary>
        public static FAQAuditHistoryCollection Get(FAQAuditHistoryLoadSpan faqSpan, int entryID)
        {

            ValidateLoadSpan(faqSpan, "loadSpan");

            using (FAQAuditHistoryCollectionProvider provider = new FAQAuditHistoryCollectionProvider())
            {
                return provider.Get(faqSpan, entryID);
            }
        }

		#endregion
	}
}
