using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemCorrespondenceHistory entity collections.
    /// </summary>
    public class ProblemCorrespondenceHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemCorrespondenceHistoryCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemCorrespondenceHistory entity collection from all ProblemCorrespondenceHistory entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemCorrespondenceHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemCorrespondenceHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCorrespondenceHistoryCollection Get(ProblemCorrespondenceHistoryLoadSpan loadSpan)
        {   
            // Only the load span is validated; with no query or problem number, the provider loads
            // all correspondence history.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCorrespondenceHistoryCollectionProvider provider = new ProblemCorrespondenceHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a ProblemCorrespondenceHistory entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemCorrespondenceHistory entities.</param>
        /// <param name="loadSpan">A ProblemCorrespondenceHistoryLoadSpan specifying additional ProblemCorrespondenceHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemCorrespondenceHistory entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCorrespondenceHistoryCollection Get(EntityQuery query, ProblemCorrespondenceHistoryLoadSpan loadSpan)
        {   
            // query is null-checked before loadSpan. Its WHERE clause is not inspected here, so a
            // ServiceException can only come from the provider.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCorrespondenceHistoryCollectionProvider provider = new ProblemCorrespondenceHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }
    
        /// <summary>
        /// Builds a ProblemCorrespondenceHistory entity collection for a given Problem entity, pre-loading
        /// data based on the specified load span.
        /// </summary>
        /// <param name="problem">A Problem representing an existing Problem entity.</param>
        /// <param name="loadSpan">A ProblemCorrespondenceHistoryLoadSpan specifying additional ProblemCorrespondenceHistory entity information to load when building the collection.</param>
        /// <returns>A ProblemCorrespondenceHistory entity collection representing all ProblemCorrespondenceHistorys that are assigned to the given Problem.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCorrespondenceHistoryCollection Get(Problem problem, ProblemCorrespondenceHistoryLoadSpan loadSpan)
        {
            // problem.Number is read before any check, so a null problem throws
            // NullReferenceException rather than ArgumentNullException. Load span validation
            // happens in the string overload this delegates to.
            return Get(loadSpan, problem.Number);
        }

        /// <summary>
        /// The lookup is keyed by problem number rather than by Problem entity. problemNumber is
        /// not checked, so null reaches the provider as given.
        /// </summary>
        public static ProblemCorrespondenceHistoryCollection Get(ProblemCorrespondenceHistoryLoadSpan loadSpan, string problemNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCorrespondenceHistoryCollectionProvider provider = new ProblemCorrespondenceHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, problemNumber);
            }
        }
    }
}
