using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// A data access provider for managing the retrieval of ChangeNotification
    /// object collection of the Business Object Layer.
    /// </summary>
    internal class ChangeNotificationCollectionProvider : Generated.ChangeNotificationProviderBase
    {
        #region Get Operations

        /// <summary>
        /// Retrieves a ChangeNotificationCollection of objects from the database using the
        /// specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The load span of the objects to retrieve from the database.
        /// </param>
        /// <returns>
        /// An object of type ChangeNotificationCollection containing all the objects in the database.
        /// </returns>
        internal ChangeNotificationCollection Get(ChangeNotificationLoadSpan loadSpan)
        {
            // The load span is checked before any database work, so an invalid span fails here
            // with its parameter name rather than inside the load.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query is passed here; the overload below rejects a null query, so only this
            // method calls LoadCollection without one.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Retrieves a ChangeNotificationCollection object based on the specified query span,
        /// and populated based on the specified load span.
        /// </summary>
        /// <param name="query">A query options to apply to the object retrieval.</param>
        /// <param name="loadSpan">
        /// The load span of the objects to retrieve from the database.
        /// </param>
        /// <returns>
        /// An object of type ChangeNotificationCollection populated with one-to-many objects.
        /// </returns>
        internal ChangeNotificationCollection Get(EntityQuery query, ChangeNotificationLoadSpan loadSpan)
        {
            // The query is checked before the load span, so when both arguments are invalid the
            // query is the one reported.
            if(query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

        #endregion
        
        #region Inner Classes

        private class DataDefinitions : ChangeNotificationProvider.DataDefinitions
        {
        }

        #endregion
    }
}
