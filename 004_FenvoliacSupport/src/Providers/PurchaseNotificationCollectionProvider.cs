using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides functionality for working with a PurchaseNotification collection.
    /// </summary>
    internal class PurchaseNotificationCollectionProvider
        : Generated.PurchaseNotificationProviderBase
    {
        /// <summary>
        /// Returns a collection of all PurchaseNotification entities.
        /// </summary>
        /// <param name="loadSpan">
        /// The criteria for which data to load when each entity is constructed.
        /// </param>
        /// <returns>
        /// A collection of all PurchaseNotification entities.
        /// The returned collection will be empty if there are no PurchaseNotification entities.
        /// </returns>
        internal PurchaseNotificationCollection Get(PurchaseNotificationLoadSpan loadSpan)
        {
            // The argument's name is passed so that any failure the check reports points at this
            // method's parameter.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Passing null as the query loads every queued notification unfiltered; the other
            // overload rejects a null query, so only this method reaches LoadCollection without
            // one.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Returns a collection of all PurchaseNotification entities as defined by the query.
        /// </summary>
        /// <param name="query">
        /// An EntityQuery that defines the specific set of entities to be returned.
        /// </param>
        /// <param name="loadSpan">
        /// The criteria for which data to load when each entity is constructed.
        /// </param>
        /// <returns>
        /// A collection of PurchaseNotification entities as defined by the query.
        /// The returned collection will be empty if there are no entities that satisfy the query criteria.
        /// </returns>
        internal PurchaseNotificationCollection Get(
            EntityQuery query,
            PurchaseNotificationLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a call with both arguments null
            // reports "query".
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            // This uses the same loader as the unfiltered overload; the query only narrows which
            // rows become entities.
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Provides data definitions for the PurchaseNotification collection provider.
        /// </summary>
        private new class DataDefinitions : PurchaseNotificationProvider.DataDefinitions
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DataDefinitions"/> class.
            /// </summary>
            public DataDefinitions()
            {
            }
        }
    }
}
