using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemConfiguration entity collections.
    /// </summary>
    public class ProblemConfigurationCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemConfigurationCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemConfiguration entity collection from all ProblemConfiguration entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemConfiguration entity information to load when building the collection.</param>
        /// <returns>A ProblemConfiguration entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemConfigurationCollection Get(ProblemConfigurationLoadSpan loadSpan)
        {   
            // Only the load span is validated; the provider then loads every ProblemConfiguration
            // entity.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The provider lives only for this call. Dispose runs after Get returns or throws.
            using (ProblemConfigurationCollectionProvider provider = new ProblemConfigurationCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemConfiguration entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemConfiguration entities.</param>
        /// <param name="loadSpan">A ProblemConfigurationLoadSpan specifying additional ProblemConfiguration entity information to load when building the collection.</param>
        /// <returns>A ProblemConfiguration entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemConfigurationCollection Get(EntityQuery query, ProblemConfigurationLoadSpan loadSpan)
        {   
            // This check runs ahead of the load span check, so with both arguments null the
            // exception names "query". The WHERE clause is left for the provider to validate.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemConfigurationCollectionProvider provider = new ProblemConfigurationCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    }
}
