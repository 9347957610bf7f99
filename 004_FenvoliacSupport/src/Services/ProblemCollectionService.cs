using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using mivaTix.Framework.Web;
using Category = Fenvolia.cSupport.Entities.Category;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining Problem entity collections.
    /// </summary>
    public class ProblemCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProblemCollectionService() 
        { 
        }

        /// <summary>
        /// Builds a Problem entity collection from all Problem entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional Problem entity information to load when building the collection.</param>
        /// <returns>A Problem entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCollection Get(ProblemLoadSpan loadSpan)
        {
            // Only the load span is checked here; with no query, the provider is asked for every
            // Problem entity.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The return value is computed before the using block disposes the provider, so the
            // provider call finishes while the provider is still open. Dispose also runs if that
            // call throws.
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Builds a Problem entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of Problem entities.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <returns>A Problem entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCollection Get(EntityQuery query, ProblemLoadSpan loadSpan)
        {
            // The query is checked before the load span, so when both are null the
            // ArgumentNullException names "query".
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }

            // The WHERE clause of the query is not inspected here; any ServiceException for a
            // missing or invalid WHERE clause comes from the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Builds a Problem entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of Problem entities.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <param name="commandTimeout">The amount of time, in seconds, that the provider should wait for the underlying SELECT query to execute.</param>
        /// <returns>A Problem entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProblemCollection Get(EntityQuery query, ProblemLoadSpan loadSpan, int commandTimeout)
        {
            // These are the same null checks, in the same order, as the two-argument overload;
            // only commandTimeout is added.
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                // commandTimeout is passed through unchecked, in seconds. Zero or negative values
                // reach the provider as given.
                return provider.Get(query, loadSpan, commandTimeout);
            }
        }

        /// <summary>
        /// Builds a Problem entity collection from a given array of Problem entity identifiers,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="identifiers">The integer array containing ProblemIds for the Problem entities to load.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <returns>A Problem entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProblemCollection Get(int[] identifiers, ProblemLoadSpan loadSpan)
        {
            //if list is empty, just return an empty collection
            if (identifiers.Length <= 0)
            {
                // This early return comes before the load span check, so an empty array with a
                // null load span yields an empty collection rather than ArgumentNullException. A
                // null array is not caught: reading Length throws NullReferenceException.
                return new ProblemCollection();
            }

            // Reached only for a non-empty array. Duplicate identifiers are passed to the provider
            // as given.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.Get(identifiers, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of work problems that are currently open(active) and associated with a given EUD.
        /// </summary>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <param name="getKnownIssues">true to get known issues; false to get Non known issues.</param>
        /// <param name="endUserDesktop">The enduser desktop for which to get the problems.</param>
        /// <returns>A Problem entity collection representing work problems for the given EUD that are currently active.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The endUserDesktop argument id or the eudTypeId properties are not set.</exception>
        public static ProblemCollection GetProblemsForEud(ProblemLoadSpan loadSpan, bool getKnownIssues, EndUserDesktop endUserDesktop)
        {
            // Only the load span is checked; endUserDesktop and getKnownIssues go to the provider
            // without any check here.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetProblemsForEud(loadSpan, getKnownIssues, endUserDesktop);
            }
        }

        /// <summary>
        /// Builds a Problem entity collection for a given Category entity, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="category">A Category representing an existing Category entity.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <returns>A Problem entity collection representing all Problems that are assigned to the given Category.</returns>
        /// <remarks>This method automatically uses active and closed ProblemStatusTypes.</remarks>
        public static ProblemCollection GetByCategory(Category category, ProblemLoadSpan loadSpan)
        {
            // Active | Closed sets both flags of the ProblemStatusTypes bitfield, so this overload
            // filters out neither status class. For example, GetByCategory(c, span) behaves as
            // GetByCategory(c, span, ProblemStatusTypes.Active | ProblemStatusTypes.Closed).
            ProblemStatusTypes statusTypes = ProblemStatusTypes.Active | ProblemStatusTypes.Closed;

            return GetByCategory(category, loadSpan, statusTypes);
        }

        /// <summary>
        /// Builds a Problem entity collection for a given Category entity, pre-loading data based
        /// on the specified load span, and filtering based on the specified ProblemStatusTypes.
        /// </summary>
        /// <param name="category">A Category representing an existing Category entity.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <param name="types">A ProblemStatusTypes bitfield for filtering the Problems loaded into the collection based on their ProblemStatus type.</param>
        /// <returns>A Problem entity collection representing all Problems that are assigned to the given Category.</returns>
        public static ProblemCollection GetByCategory(Category category, ProblemLoadSpan loadSpan, ProblemStatusTypes types)
        {
            // category and types are not checked here. ProblemStatusTypes.None reaches the
            // provider, whereas GetByIds and GetProblemsForAsset reject it.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetByCategory(category, loadSpan, types);
            }
        }

        /// <summary>
        /// Only the load span is validated. The work item, entity, roles, representative and status
        /// filter go to the provider unchanged, and ProblemStatusTypes.None is not rejected.
        /// </summary>
        public static ProblemCollection GetUnassociatedProblemsForWorkItemForEntity(IWorkItem workItem, EntityBase entity, ProblemLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, ProblemStatusTypes problemStatusTypes)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetUnassociatedProblemsForWorkItemForEntity(workItem, entity, loadSpan, roles, rep, problemStatusTypes);
            }
        }

        /// <summary>
        /// Takes no load span and makes no argument checks; the incident goes straight to the
        /// provider.
        /// </summary>
        public static ProblemCollection RelatedProblemsWithWorkaround(Incident incident)
        {
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.RelatedProblemsWithWorkaround(incident);
            }
        }

       

        /// <summary>
        /// Unlike most overloads that take a load span, this one does not validate it, so a null
        /// load span reaches the provider.
        /// </summary>
        public static ProblemCollection GetRelatedProblemsForIncident(Incident incident, ProblemLoadSpan loadSpan)
        {
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetRelatedProblemsForIncident(incident, loadSpan);
            }
        }

        /// <summary>
        /// Builds a Problem entity collection for a given comma separated list of ids, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional Problem entity information to load when building the collection.</param>
        /// <param name="problemStatusTypes">A ProblemStatusTypes bitfield for filtering the Problems loaded into the collection based on their ProblemStatus type.</param>
        /// <param name="idList">A comma separated list of Problem ids.</param>
        /// <returns>A Problem entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        /// <exception cref="System.ArgumentException">The problemStatusTypes argument was None.</exception>
        public static ProblemCollection GetByIds(ProblemLoadSpan loadSpan, ProblemStatusTypes problemStatusTypes, string idList)
        {
            // The load span is checked before the status filter, so a null load span together with
            // None raises ArgumentNullException. GetProblemsForAsset checks in the opposite order.
            ValidateLoadSpan(loadSpan, "loadSpan");

            if(problemStatusTypes == ProblemStatusTypes.None)
            {
                throw new System.ArgumentException("An ProblemStatusTypes other than None must be specified.", "problemStatusTypes");
            }

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                // idList is not parsed or checked here; the provider handles its format.
                return provider.GetByIds(loadSpan, problemStatusTypes, idList);
            }
        }

        /// <summary>
        /// Builds a problem collection for a given asset, pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="asset">The Asset for which associated problems should be returned.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional problem information to load when building the collection.</param>
        /// <param name="problemStatusTypes">A ProblemStatusTypes bitfield for filtering the problems loaded into the collection based on their ProblemStatus type.</param>
        /// <param name="roles">The authorization roles of the user requesting the collection.</param>
        /// <param name="rep">The support representative of the user requesting the collection, or null if unavailable.</param>
        /// <returns>A problem collection.</returns>
        public static ProblemCollection GetProblemsForAsset(Asset asset, ProblemLoadSpan loadSpan, ProblemStatusTypes problemStatusTypes, AuthorizationRoles roles, SupportRepresentative rep)
        {
            // The status filter is checked before the load span, so None together with a null load
            // span raises ArgumentException. This is the reverse of GetByIds.
            if(problemStatusTypes == ProblemStatusTypes.None)
            {
                throw new System.ArgumentException("An ProblemStatusTypes other than None must be specified.", "problemStatusTypes");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetProblemsForAsset(asset, loadSpan, problemStatusTypes, roles, rep);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can call it. The load span is not validated
        /// before it reaches the provider.
        /// </summary>
        internal static ProblemCollection GetChangeAssociatedProblems(Change change, ProblemLoadSpan problemLoadSpan)
        {
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetChangeAssociatedProblems(change, problemLoadSpan);
            }
        }

        /// <summary>
        /// No load span check is made here; purchase and loadSpan go to the provider as given.
        /// </summary>
        public static ProblemCollection GetPurchaseAssociatedProblems(Purchase purchase, ProblemLoadSpan loadSpan)
        {
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetPurchaseAssociatedProblems(purchase, loadSpan);
            }
        }

        /// <summary>
        /// Gets the number of Problem entities.
        /// </summary>
        /// <returns>The number of Problem entities.</returns>
        public static int GetCount()
        {
            // Passing null relies on GetCount(EntityQuery) accepting it. That overload has no null
            // check, unlike the Get overloads that take a query.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the number of Problem entities retrieved from a SELECT query defined
        /// by an existing EntityQuery.
        /// </summary>
        /// <param name="query">An EntityQuery containing a valid SELECT query that will be used to lookup an
        /// Problem collection.</param>
        /// <returns>The number of Problem entities in the collection defined by the given EntityQuery.</returns>
        public static int GetCount(EntityQuery query)
        {
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        /// <summary>
        /// Builds a problem collection for a given asset configuration items, pre-loading data based on the 
        /// specified load span.
        /// </summary>
        /// <param name="configurationItem">The ConfigurationItem for which associated problems should be returned.</param>
        /// <param name="loadSpan">A ProblemLoadSpan specifying additional problem information to load when building the collection.</param>
        /// <param name="statusTypes">A ProblemStatusTypes bitfield for filtering the problems loaded into the collection based on their ProblemStatus type.</param>
        /// <param name="roles">The authorization roles of the user requesting the collection.</param>
        /// <param name="rep">The support representative of the user requesting the collection, or null if unavailable.</param>
        /// <returns>A problem collection.</returns>
        public static ProblemCollection GetProblemsForConfigurationItems(ConfigurationItem configurationItem, ProblemLoadSpan loadSpan, ProblemStatusTypes statusTypes, AuthorizationRoles roles, SupportRepresentative rep)
        {
            // statusTypes is not checked for None here, unlike in GetProblemsForAsset. Per the
            // parameter contract, rep may be null.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                return provider.GetProblemsForConfigurationItems(configurationItem, loadSpan, statusTypes, roles, rep);
            }
        }

        /// <summary>
        /// Public method that takes a user's roles and Support Representative to filter problems in a
        /// problem collection.  Utilizes the ProblemCollectionProvider.FilterResults method which actually
        /// modifies the 'where clause' of the query based on the role.  Internal/External (as set up for
        /// users who would be able to see these problems in their lists).  
        /// </summary>
        public static void FilterResults(AuthorizationRoles roles, SupportRepresentative rep, System.Text.StringBuilder whereClause)
        {
            // The provider edits the caller's whereClause in place and returns nothing, so the
            // StringBuilder still holds the result after the provider is disposed. whereClause is
            // not null-checked here.
            using (ProblemCollectionProvider provider = new ProblemCollectionProvider())
            {
                provider.FilterResults(roles, rep, whereClause);
            }
        }
    }
}
