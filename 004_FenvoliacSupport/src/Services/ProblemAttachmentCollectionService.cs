using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System;

namespace Fenvolia.cSupport.Services
{    
    /// <summary>
    /// ProblemAttachment service layer class.
    /// </summary>
    
	public class ProblemAttachmentCollectionService : ServiceBase
	{	
		/// <summary>
		/// Forbid construction, all methods static.
		/// </summary>
		private ProblemAttachmentCollectionService()
		{
        
		}					
		/// <summary>
		/// Retrieves a collection of ProblemAttachment rows based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of ProblemAttachment rows</returns>
		public static ProblemAttachmentCollection Get(ProblemAttachmentLoadSpan loadSpan)
		{
			// The load span is checked before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(ProblemAttachmentCollectionProvider provider = new ProblemAttachmentCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Retrieves a collection of problemAttachment based on the specified query, and load span.
		/// </summary>
		/// <param name="query">Entity query used to search a broad list of ProblemAttachment.</param>
		/// <param name="loadSpan">Load span for the entities in the data store.</param>
		/// <returns>Collection of ProblemAttachment.</returns>
		public static ProblemAttachmentCollection Get(EntityQuery query, ProblemAttachmentLoadSpan loadSpan)
		{
			// A null query fails here with ArgumentNullException naming "query", before the load
			// span is checked.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			using(ProblemAttachmentCollectionProvider provider = new ProblemAttachmentCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
        
        /// <summary>
        /// Retrieves the problem attachments based on the specified problem.
        /// </summary>
        public static ProblemAttachmentCollection Get(Problem problem, ProblemAttachmentLoadSpan loadSpan)
        {
            // Only problem.Number is used to find attachments; no other field of problem plays a
            // part. The number is read before the load span is validated.
            return (Get(problem.Number, loadSpan));
        }

        /// <summary>
        /// Retrieves the problem attachments based on the specified problem number.
        /// </summary>
        public static ProblemAttachmentCollection Get(string problemNumber, ProblemAttachmentLoadSpan loadSpan)
        {
            // The load span is checked, but problemNumber reaches the provider unchanged. Note the
            // argument order (number, then span), which is the reverse of
            // ProblemAuditHistoryCollectionService.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using(ProblemAttachmentCollectionProvider provider = new ProblemAttachmentCollectionProvider())
            {
                return provider.Get(problemNumber, loadSpan);
            }
        }
	}	
}
