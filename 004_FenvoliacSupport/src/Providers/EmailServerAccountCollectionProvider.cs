/*
 * Loads collections of email server accounts in one of two ways: by load span alone, or by load
 * span plus a query that must not be null. Both validate the load span, then hand off to the
 * inherited LoadCollection.
 */
using System;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using FenvoliaProviderBaseGenerated = Fenvolia.cSupport.Providers.Generated;
using FenvoliaProvider = Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers
{
    internal class EmailServerAccountCollectionProvider : FenvoliaProviderBaseGenerated.EmailServerAccountProviderBase
    {
        internal EmailServerAccountCollection Get(EmailServerAccountLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // Null is passed as the query, so no query object reaches the inherited loader.
            return base.LoadCollection(loadSpan, null);
        }

        internal EmailServerAccountCollection Get(EntityQuery query, EmailServerAccountLoadSpan loadSpan)
        {
            // Only this overload rejects a null query, because the load-span-only overload above
            // already covers the no-query case.
            if (query == null)
                throw new ArgumentNullException("query");
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return base.LoadCollection(loadSpan, query);
        }

        private class DataDefinitions : EmailServerAccountProvider.DataDefinitions
        {
            #region constructors

            public DataDefinitions()
            {
            }

            #endregion
        }
    }
}
