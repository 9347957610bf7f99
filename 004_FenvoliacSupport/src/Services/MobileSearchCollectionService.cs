using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// MobileSearch service layer class.
    /// </summary>
    
	public class MobileSearchCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private MobileSearchCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of MobileSearch rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of MobileSearch rows</returns>
		public static MobileSearchCollection Get(MobileSearchLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(MobileSearchCollectionProvider provider = new MobileSearchCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of mobileSearch based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of MobileSearch.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of MobileSearch.</returns>
		public static MobileSearchCollection Get(EntityQuery query, MobileSearchLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(MobileSearchCollectionProvider provider = new MobileSearchCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Returns back a count of all MobileSearch (effectively unlimited search fields).
        /// </summary>
        public static int GetCount()
        {
            // null stands for "no query". GetCount(EntityQuery) passes it on without a null check.
            return GetCount(null);
        }
        
        /// <summary>
        /// Returns back a count of all MobileSearch based on the specified query (effectively unlimited search fields).
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting takes no load span. The query reaches the provider as given, null included.
            using(MobileSearchCollectionProvider provider = new MobileSearchCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }
	}	
}
