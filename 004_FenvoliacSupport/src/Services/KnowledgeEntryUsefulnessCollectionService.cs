using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// KnowledgeEntryUsefulness service layer class.
    /// </summary>
    
	public class KnowledgeEntryUsefulnessCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private KnowledgeEntryUsefulnessCollectionService()
		{
        
		}					

		/// <summary>
		/// Retrieves a collection of KnowledgeEntryUsefulness rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of KnowledgeEntryUsefulness rows</returns>
		public static KnowledgeEntryUsefulnessCollection Get(KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(KnowledgeEntryUsefulnessCollectionProvider provider = new KnowledgeEntryUsefulnessCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of knowledgeEntryUsefulness based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of KnowledgeEntryUsefulness.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of KnowledgeEntryUsefulness.</returns>
		public static KnowledgeEntryUsefulnessCollection Get(EntityQuery query, KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(KnowledgeEntryUsefulnessCollectionProvider provider = new KnowledgeEntryUsefulnessCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Returns back a count of all KnowledgeEntryUsefulness (effectively unlimited search fields).
        /// </summary>
        public static int GetCount()
        {
            // null stands for "no query". This relies on GetCount(EntityQuery) accepting null,
            // which, unlike Get, it does not reject.
            return GetCount(null);
        }
        
        /// <summary>
        /// Returns back a count of all KnowledgeEntryUsefulness based on the specified query (effectively unlimited search fields).
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting takes no load span. The query goes to the provider as given, null included.
            using(KnowledgeEntryUsefulnessCollectionProvider provider = new KnowledgeEntryUsefulnessCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
	}	
}
