using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// PriorityTimelineEvent service layer class.
    /// </summary>
    
	public class PriorityTimelineEventCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private PriorityTimelineEventCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of PriorityTimelineEvent rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PriorityTimelineEvent rows</returns>
		public static PriorityTimelineEventCollection Get(PriorityTimelineEventLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PriorityTimelineEventCollectionProvider provider = new PriorityTimelineEventCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of priorityTimelineEvent based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of PriorityTimelineEvent.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of PriorityTimelineEvent.</returns>
		public static PriorityTimelineEventCollection Get(EntityQuery query, PriorityTimelineEventLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(PriorityTimelineEventCollectionProvider provider = new PriorityTimelineEventCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Returns back a count of all PriorityTimelineEvent (effectively unlimited search fields).
        /// </summary>
        public static int GetCount()
        {
            // null stands for "no query". GetCount(EntityQuery) passes it on without a null check.
            return GetCount(null);
        }
        
        /// <summary>
        /// Returns back a count of all PriorityTimelineEvent based on the specified query (effectively unlimited search fields).
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting takes no load span, and the query reaches the provider as given, null
            // included.
            using(PriorityTimelineEventCollectionProvider provider = new PriorityTimelineEventCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
	}	
}
