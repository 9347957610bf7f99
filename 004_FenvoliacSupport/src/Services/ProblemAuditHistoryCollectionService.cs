using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// ProblemAuditHistory service layer class.
    /// </summary>
    
	public class ProblemAuditHistoryCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private ProblemAuditHistoryCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of ProblemAuditHistory rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of ProblemAuditHistory rows</returns>
		public static ProblemAuditHistoryCollection Get(ProblemAuditHistoryLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(ProblemAuditHistoryCollectionProvider provider = new ProblemAuditHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of problemAuditHistory based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of ProblemAuditHistory.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of ProblemAuditHistory.</returns>
		public static ProblemAuditHistoryCollection Get(EntityQuery query, ProblemAuditHistoryLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(ProblemAuditHistoryCollectionProvider provider = new ProblemAuditHistoryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Retrieves the problem's audit history.
        /// </summary>
        public static ProblemAuditHistoryCollection Get(Problem problem, ProblemAuditHistoryLoadSpan loadSpan)
        {
            // Only problem.Number is used to find the history. The overload it calls takes the
            // load span first and the number second, the reverse of
            // ProblemAttachmentCollectionService.
            return Get(loadSpan, problem.Number);
        }

        /// <summary>
        /// Retrieves the problem's audit history.
        /// </summary>
        public static ProblemAuditHistoryCollection Get(ProblemAuditHistoryLoadSpan loadSpan, string problemNumber)
        {
            // The load span is checked, but problemNumber reaches the provider unchanged.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using(ProblemAuditHistoryCollectionProvider provider = new ProblemAuditHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, problemNumber);
            }
        }
	}	
}
