using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemCustomNotification entity collections.
    /// </summary>
    public class ProblemCustomNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemCustomNotificationCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemCustomNotification entity collection from all ProblemCustomNotification entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemCustomNotification entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNotification entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCustomNotificationCollection Get(ProblemCustomNotificationLoadSpan loadSpan)
        {   
            // Only the load span is validated; no event or query narrows the result.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNotificationCollectionProvider provider = new ProblemCustomNotificationCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemCustomNotification entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemCustomNotification entities.</param>
        /// <param name="loadSpan">A ProblemCustomNotificationLoadSpan specifying additional ProblemCustomNotification entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNotification entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCustomNotificationCollection Get(EntityQuery query, ProblemCustomNotificationLoadSpan loadSpan)
        {   
            // The query is checked before the load span, so with both null the exception names
            // "query".
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNotificationCollectionProvider provider = new ProblemCustomNotificationCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }

        /// <summary>
        /// Supplies a newly constructed ProblemCustomNotification as the third argument. Each call
        /// gets its own instance, so nothing is shared between calls.
        /// </summary>
        public static ProblemCustomNotificationCollection GetForNotificationEvent(ProblemCustomNotificationLoadSpan loadSpan, ProblemNotificationEvent notificationEvent)
        {
            var notification = new ProblemCustomNotification();

            return GetForNotificationEvent(loadSpan, notificationEvent, notification);
        }

        /// <summary>
        /// The load span is the only argument checked; notificationEvent and notification go to the
        /// provider as given. The two-argument overload always arrives here with a fresh instance.
        /// </summary>
        public static ProblemCustomNotificationCollection GetForNotificationEvent(ProblemCustomNotificationLoadSpan loadSpan, ProblemNotificationEvent notificationEvent, ProblemCustomNotification notification)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNotificationCollectionProvider provider = new ProblemCustomNotificationCollectionProvider())
            {
                return provider.GetForNotificationEvent(loadSpan, notificationEvent, notification);
            }
        }
    }
}
