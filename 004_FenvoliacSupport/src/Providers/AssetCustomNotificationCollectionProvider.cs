using System;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// This provider manages persistence for Fenvolia.cSupport.Entities.AssetCustomNotification instances.
    /// </summary>
    internal class AssetCustomNotificationCollectionProvider
        : Generated.AssetCustomNotificationProviderBase
    {
        #region Get Methods

        /// <summary>
        /// Gets a collection of all Fenvolia.cSupport.Entities.AssetCustomNotification instances based on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan instance that specifies the data to populate/load for the returned collection.</param>
        /// <returns>Returns a collection of Fenvolia.cSupport.Entities.AssetCustomNotification instances that contains all instances based on the supplied load span. The collection will be empty when no instances are found.</returns>
        internal Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationCollection Get(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query means no join, no where clause and no sort, so every row in the table
            // is loaded, using the 30-second timeout.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets a collection of Fenvolia.cSupport.Entities.AssetCustomNotification instances based on the specified query criteria with the given load span.
        /// </summary>
        /// <param name="query">The criteria used to return a subset of Fenvolia.cSupport.Entities.AssetCustomNotification instances.</param>
        /// <param name="loadSpan">A Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan instance that specifies the data to populate/load for the returned collection.</param>
        /// <returns>Returns a collection of Fenvolia.cSupport.Entities.AssetCustomNotification instances that match the specified criteria. The collection will be empty when there are no Fenvolia.cSupport.Entities.AssetCustomNotification instances based on the specified criteria.</returns>
        internal Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan)
        {
            // The query is required here; to load all rows, use the load-span-only overload
            // instead.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The load span was already validated above, and the same check runs again inside
            // LoadCollection.
            return LoadCollection(loadSpan, query);
        }

        #endregion

        /// <summary>
        /// Simply implements the DataDefinitionsBase class to help indicate this class has inherited
        /// all features.  Please place any new methods for this entity only.
        /// </summary>
        private class DataDefinitions
            : AssetCustomNotificationProvider.DataDefinitions
        {

        }
    }
}
