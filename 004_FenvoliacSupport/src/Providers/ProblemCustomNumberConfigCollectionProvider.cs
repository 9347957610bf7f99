/*
 * Loads collections of problem custom-number configuration entities, either for a load span alone
 * or filtered by an entity query. Both overloads validate the load span first and then hand off to
 * the inherited LoadCollection, where a null query stands for no filter.
 */
using System;

using Fenvolia;
using Fenvolia.Data.Access;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers
{
    internal class ProblemCustomNumberConfigCollectionProvider
        : Generated.ProblemCustomNumberConfigProviderBase
    {
        internal Entities.Collections.ProblemCustomNumberConfigCollection Get(Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        internal Entities.Collections.ProblemCustomNumberConfigCollection Get(EntityQuery query, Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan loadSpan)
        {
            // A null query is rejected here, because passing null through would silently turn a
            // filtered load into an unfiltered one.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        private class DataDefinitions
            : ProblemCustomNumberConfigProvider.DataDefinitions
        {
            public DataDefinitions()
                : base() { }
        }
    }
}
