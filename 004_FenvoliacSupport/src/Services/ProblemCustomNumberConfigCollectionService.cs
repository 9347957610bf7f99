using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemCustomNumberConfig entity collections.
    /// </summary>
    public class ProblemCustomNumberConfigCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemCustomNumberConfigCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemCustomNumberConfig entity collection from all ProblemCustomNumberConfig entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemCustomNumberConfig entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNumberConfig entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCustomNumberConfigCollection Get(ProblemCustomNumberConfigLoadSpan loadSpan)
        {   
            // Only the load span is validated; the provider then returns every
            // ProblemCustomNumberConfig entity.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNumberConfigCollectionProvider provider = new ProblemCustomNumberConfigCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemCustomNumberConfig entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemCustomNumberConfig entities.</param>
        /// <param name="loadSpan">A ProblemCustomNumberConfigLoadSpan specifying additional ProblemCustomNumberConfig entity information to load when building the collection.</param>
        /// <returns>A ProblemCustomNumberConfig entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCustomNumberConfigCollection Get(EntityQuery query, ProblemCustomNumberConfigLoadSpan loadSpan)
        {   
            // The query is checked before the load span, so with both null the exception names
            // "query". The WHERE clause is checked by the provider, not here.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCustomNumberConfigCollectionProvider provider = new ProblemCustomNumberConfigCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    
        /// <summary>
        /// Gets the number of ProblemCustomNumberConfig entities.
        /// </summary>
        /// <returns>The number of ProblemCustomNumberConfig entities.</returns>
        public static int GetCount()
        {   
            // Delegates with a null query. The one-argument GetCount does not reject null, so the
            // provider receives it directly.
            return GetCount(null);
        }
    
        /// <summary>
        /// Gets the number of ProblemCustomNumberConfig entities retrieved from a SELECT query defined
        /// by an existing EntityQuery.
        /// </summary>
        /// <param name="query">An EntityQuery containing a valid SELECT query that will be used to lookup an
        /// ProblemCustomNumberConfig collection.</param>
        /// <returns>The number of ProblemCustomNumberConfig entities in the collection defined by the given EntityQuery.</returns>
        public static int GetCount(EntityQuery query)
        {   
            // There is no query null check here, unlike in Get(EntityQuery, ...). The provider is
            // disposed once the count has been returned.
            using (ProblemCustomNumberConfigCollectionProvider provider = new ProblemCustomNumberConfigCollectionProvider())
            {   
                return provider.GetCollectionCount(query);
            }
        }
    }
}
