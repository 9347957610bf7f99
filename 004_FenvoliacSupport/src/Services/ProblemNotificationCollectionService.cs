using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemNotification entity collections.
    /// </summary>
    public class ProblemNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemNotificationCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemNotification entity collection from all ProblemNotification entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemNotification entity information to load when building the collection.</param>
        /// <returns>A ProblemNotification entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemNotificationCollection Get(ProblemNotificationLoadSpan loadSpan)
        {   
            // Only the load span is validated; with no query, the provider loads every
            // ProblemNotification entity.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The provider is scoped to this call and disposed after Get returns or throws.
            using (ProblemNotificationCollectionProvider provider = new ProblemNotificationCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemNotification entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemNotification entities.</param>
        /// <param name="loadSpan">A ProblemNotificationLoadSpan specifying additional ProblemNotification entity information to load when building the collection.</param>
        /// <returns>A ProblemNotification entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemNotificationCollection Get(EntityQuery query, ProblemNotificationLoadSpan loadSpan)
        {   
            // The query is checked before the load span, so with both null the exception names
            // "query". The WHERE clause is left for the provider to validate.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemNotificationCollectionProvider provider = new ProblemNotificationCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    }
}
