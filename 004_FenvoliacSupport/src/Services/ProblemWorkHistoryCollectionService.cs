using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemWorkHistory entity collections.
    /// </summary>
    public class ProblemWorkHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemWorkHistoryCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemWorkHistory entity collection from all ProblemWorkHistory entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemWorkHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemWorkHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemWorkHistoryCollection Get(ProblemWorkHistoryLoadSpan loadSpan)
        {   
            // Only the load span is validated; with no query or problem number, the provider loads
            // all work history.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemWorkHistoryCollectionProvider provider = new ProblemWorkHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemWorkHistory entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemWorkHistory entities.</param>
        /// <param name="loadSpan">A ProblemWorkHistoryLoadSpan specifying additional ProblemWorkHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemWorkHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemWorkHistoryCollection Get(EntityQuery query, ProblemWorkHistoryLoadSpan loadSpan)
        {   
            // query is null-checked before loadSpan, so with both null the exception names
            // "query". The WHERE clause is checked by the provider.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemWorkHistoryCollectionProvider provider = new ProblemWorkHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    
        /// <summary>
        /// Builds a ProblemWorkHistory entity collection for a given Problem entity, pre-loading
        /// data based on the specified load span.
        /// </summary>
        /// <param name="problem">A Problem representing an existing Problem entity.</param>
        /// <param name="loadSpan">A ProblemWorkHistoryLoadSpan specifying additional ProblemWorkHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemWorkHistory entity collection representing all ProblemWorkHistorys that are assigned to the given Problem.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemWorkHistoryCollection Get(Problem problem, ProblemWorkHistoryLoadSpan loadSpan)
        {
            // problem.Number is read before anything is validated, so a null problem throws
            // NullReferenceException. Load span checks happen in the string overload.
            return Get(loadSpan, problem.Number);
        }
        /// <summary>
        /// The lookup is keyed by problem number. problemNumber itself is not checked, so null
        /// reaches the provider as given.
        /// </summary>
        public static ProblemWorkHistoryCollection Get(ProblemWorkHistoryLoadSpan loadSpan, string problemNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemWorkHistoryCollectionProvider provider = new ProblemWorkHistoryCollectionProvider())
            {
                // The provider is disposed after Get returns or throws.
                return provider.Get(loadSpan, problemNumber);
            }
        }
    }
}
