using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining ProblemStatus entity collections.
    /// </summary>
    public class ProblemStatusCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemStatusCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a ProblemStatus entity collection from all ProblemStatus entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <remarks>This method only returns valid ProblemStatusTypes by default (Active, Closed) when getting the
        /// entire collection.</remarks>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemStatusCollection Get(ProblemStatusLoadSpan loadSpan)
        {
            // Resolves through the chain to Get(loadSpan, Active | Closed, includePendingDeletion:
            // false, orderByPosition: true). Statuses pending deletion are left out and the
            // results come in position order.
            return Get(loadSpan, false);
        }
        
        /// <summary>
        /// Builds a ProblemStatus entity collection from all ProblemStatus entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <param name="includePendingDeletion">Determines if ProblemStatus entities that are flagged for pending deletion should 
        /// also be retrieved from the underlying database.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemStatusCollection Get(ProblemStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // orderByPosition defaults to true. The status filter becomes Active | Closed in the
            // three-argument overload.
            return Get(loadSpan, includePendingDeletion, true);
        }

        /// <summary>
        /// Builds a ProblemStatus entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemStatus entities.</param>
        /// <param name="loadSpan">A ProblemStatusLoadSpan specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemStatusCollection Get(EntityQuery query, ProblemStatusLoadSpan loadSpan)
        {
            // includePendingDeletion defaults to false. This query path passes neither a
            // status-type filter nor an ordering flag to the provider.
            return Get(query, loadSpan, false);
        }
        
        /// <summary>
        /// Builds a ProblemStatus entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of ProblemStatus entities.</param>
        /// <param name="loadSpan">A ProblemStatusLoadSpan specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <param name="includePendingDeletion">Determines if ProblemStatus entities that are flagged for pending deletion should 
        /// also be retrieved from the underlying database.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemStatusCollection Get(EntityQuery query, ProblemStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The query is checked before the load span, so with both null the exception names
            // "query".
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemStatusCollectionProvider provider = new ProblemStatusCollectionProvider())
            {
                // includePendingDeletion is passed through as given. The WHERE clause of the query
                // is validated by the provider, not here.
                return provider.Get(query, loadSpan, includePendingDeletion);
            }
        }

        /// <summary>
        /// Builds a ProblemStatus entity collection from all ProblemStatus entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <param name="includePendingDeletion">Determines if ProblemStatus entities that are flagged for pending deletion should 
        /// also be retrieved from the underlying database.</param>
        /// <param name="orderByPosition">Determines if ProblemStatus entities should be returned in position order; otherwise, they are 
        /// returned in ProblemStatusId order.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemStatusCollection Get(ProblemStatusLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition)
        {
            // Both flags are always set, so through this overload only the pending-deletion and
            // ordering choices vary. For example, Get(loadSpan, true, false) becomes Get(loadSpan,
            // Active | Closed, true, false).
            return Get(loadSpan, ProblemStatusTypes.Active | ProblemStatusTypes.Closed, includePendingDeletion, orderByPosition);
        }

        /// <summary>
        /// Builds a ProblemStatus entity collection from all ProblemStatus entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <param name="types">A bitwise combination of ProblemStatusTypes specifying which ProblemStatus entities to retrieve based on their ProblemStatusTypeId.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemStatusCollection Get(ProblemStatusLoadSpan loadSpan, ProblemStatusTypes types)
        {
            // Keeps the caller's types but fixes includePendingDeletion to false and
            // orderByPosition to true. For example, Get(loadSpan, ProblemStatusTypes.Active)
            // becomes Get(loadSpan, Active, false, true).
            return Get(loadSpan, types, false, true);
        }

        /// <summary>
        /// Builds a ProblemStatus entity collection from all ProblemStatus entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional ProblemStatus entity information to load when building the collection.</param>
        /// <param name="types">A bitwise combination of ProblemStatusTypes specifying which ProblemStatus entities to retrieve based on their ProblemStatusTypeId.</param>
        /// <param name="includePendingDeletion">Determines if ProblemStatus entities that are flagged for pending deletion should 
        /// also be retrieved from the underlying database.</param>
        /// <param name="orderByPosition">Determines if ProblemStatus entities should be returned in position order; otherwise, they are 
        /// returned in ProblemStatusId order.</param>
        /// <returns>A ProblemStatus entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemStatusCollection Get(ProblemStatusLoadSpan loadSpan, ProblemStatusTypes types, bool includePendingDeletion, bool orderByPosition)
        {
            // Every overload here without a query ends in this method, so this is the single place
            // their load span is validated. types is not checked for None, so
            // ProblemStatusTypes.None reaches the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemStatusCollectionProvider provider = new ProblemStatusCollectionProvider())
            {
                return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
            }
        }
    }
}
