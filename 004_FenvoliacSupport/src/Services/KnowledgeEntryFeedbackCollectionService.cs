using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// Knowledge entry feedback service layer class.
    /// </summary>
    
	public class KnowledgeEntryFeedbackCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private KnowledgeEntryFeedbackCollectionService()
		{
        
		}					

		/// <summary>
		/// Retrieves a collection of Knowledge Entry Feedback rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of Knowledge Entry Feedback rows</returns>
		public static KnowledgeEntryFeedbackCollection Get(KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			// The load span is checked before the provider is created, so a span that fails
			// validation never opens a provider.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The provider lives only for this call; the using block disposes it once provider.Get
			// returns or throws.
			using(KnowledgeEntryFeedbackCollectionProvider provider = new KnowledgeEntryFeedbackCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of Knowledge Entry Feedback based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of Knowledge Entry Feedback.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of Knowledge Entry Feedback.</returns>
		public static KnowledgeEntryFeedbackCollection Get(EntityQuery query, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is looked at.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(KnowledgeEntryFeedbackCollectionProvider provider = new KnowledgeEntryFeedbackCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

        /// <summary>
        /// Retrieves a collection of Knowledge Entry Feedback based on a set of Knowledge Entry Feedback identifiers.
        /// </summary>
        /// <param name="identifiers">An array of Knowledge Entry Feedback Identifiers</param>
        /// <param name="loadSpan">The associated loadspan.</param>
        public static KnowledgeEntryFeedbackCollection Get(int[] identifiers, KnowledgeEntryFeedbackLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using(KnowledgeEntryFeedbackCollectionProvider provider = new KnowledgeEntryFeedbackCollectionProvider())
            {
                // An empty array returns a new, empty collection without asking the provider. The
                // provider is still created and disposed on this path, because the check sits
                // inside the using block.
                if(identifiers.Length > 0)
                {
                    return provider.Get(identifiers, loadSpan);
                }
                else
                {
                    return new KnowledgeEntryFeedbackCollection();
                }
            }
        }

        /// <summary>
        /// Retrieves a collection of all feedback for a single knowledge entry based on the specified load span
        /// </summary>
        /// <param name="knowledgeEntry">Knowledge entry</param>
        /// <param name="loadSpan">Load span for the entities in the data store.</param>
        /// <returns>Collection of Knowledge Entry Feedback rows</returns>
		public static KnowledgeEntryFeedbackCollection GetAllFeedbackForEntry(KnowledgeEntry knowledgeEntry, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            // The load span is checked first, then the entry. The entry is passed to
            // ValidateEntity under the name "entry", so that is the name a validation error
            // carries.
            ValidateEntity(knowledgeEntry, "entry");
			using(KnowledgeEntryFeedbackCollectionProvider provider = new KnowledgeEntryFeedbackCollectionProvider())
			{
                return provider.GetAllFeedbackForEntry(knowledgeEntry, loadSpan);
			}
		}   
	}	
}
