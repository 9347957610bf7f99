using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemCustomNotificationAttachment entity collections.
    /// </summary>
    public class ProblemCustomNotificationAttachmentCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemCustomNotificationAttachmentCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemCustomNotificationAttachment entity collection from all ProblemCustomNotificationAttachment entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemCustomNotificationAttachment entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNotificationAttachment entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCustomNotificationAttachmentCollection Get(ProblemCustomNotificationAttachmentLoadSpan loadSpan)
        {   
            // Only the load span is checked before the provider is asked for every attachment.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The return expression is evaluated inside the using block, so the provider is
            // disposed only after the collection has been returned by Get.
            using (ProblemCustomNotificationAttachmentCollectionProvider provider = new ProblemCustomNotificationAttachmentCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemCustomNotificationAttachment entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemCustomNotificationAttachment entities.</param>
        /// <param name="loadSpan">A ProblemCustomNotificationAttachmentLoadSpan specifying additional ProblemCustomNotificationAttachment entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNotificationAttachment entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCustomNotificationAttachmentCollection Get(EntityQuery query, ProblemCustomNotificationAttachmentLoadSpan loadSpan)
        {   
            // The query is checked first, so with both arguments null the exception names "query".
            // WHERE clause validation is left to the provider.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNotificationAttachmentCollectionProvider provider = new ProblemCustomNotificationAttachmentCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    
        /// <summary>
        /// Gets the number of ProblemCustomNotificationAttachment entities.
        /// </summary>
        /// <returns>The number of ProblemCustomNotificationAttachment entities.</returns>
        public static int GetCount()
        {   
            // Passes null rather than a query. GetCount(EntityQuery) has no null check, so null
            // reaches the provider, which this overload documents as counting every entity.
            return GetCount(null);
        }
    
        /// <summary>
        /// Gets the number of ProblemCustomNotificationAttachment entities retrieved from a SELECT query defined
        /// by an existing EntityQuery.
        /// </summary>
        /// <param name="query">An EntityQuery containing a valid SELECT query that will be used to lookup an
        /// ProblemCustomNotificationAttachment collection.</param>
        /// <returns>The number of ProblemCustomNotificationAttachment entities in the collection defined by the given EntityQuery.</returns>
        public static int GetCount(EntityQuery query)
        {   
            // No load span is involved, and unlike the Get overload there is no query null check.
            using (ProblemCustomNotificationAttachmentCollectionProvider provider = new ProblemCustomNotificationAttachmentCollectionProvider())
            {   
                return provider.GetCollectionCount(query);
            }
        }
    }
}
