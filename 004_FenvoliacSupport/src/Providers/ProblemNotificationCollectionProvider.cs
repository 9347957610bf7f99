using System;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    #region ProblemNotificationCollectionProvider class
    /// <summary>
    /// A virtual provider that retrieves <see cref="ProblemNotification"/> entities from multiple data sources and 
    /// from physical storage (e.g. database, webservices). Use this object to retrieve and save collections of the
    /// associated <see cref="ProblemNotification"/> entity type.
    /// </summary>
    internal class ProblemNotificationCollectionProvider : Fenvolia.cSupport.Providers.Generated.ProblemNotificationProviderBase
    {
        /// <summary>
        /// Loads every queued notification, with the related records that loadSpan asks for.
        /// </summary>
        internal ProblemNotificationCollection Get(ProblemNotificationLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query is what makes LoadCollection return the unfiltered queue.
            return this.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets an instance of <see cref="ProblemNotificationCollection"/> that matches the values specified in <paramref name="query"/>.
        /// </summary>
        /// <param name="query">The query that specifies the contents of the collection.</param>
        /// <param name="loadSpan">Indicates the child entities that should be eagerly loaded.</param>
        /// <returns>A the best match of requested entities from the <see cref="ProblemNotification"/> entity data store.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="query"/> is null.</exception>
        internal ProblemNotificationCollection Get(EntityQuery query, ProblemNotificationLoadSpan loadSpan)
        {
            // A null query must fail here. Passed on, it would match the unfiltered overload and
            // return the whole queue instead of an error.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // The query is checked first, so a null query is the reported error when both
            // arguments are bad.
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, query);
        }
        #region DataDefinitions class
        ///<summary>
        /// Contains define-once data access information.
        ///</summary>
        private class DataDefinitions : Fenvolia.cSupport.Providers.ProblemNotificationProvider.DataDefinitions
        {
        }
        #endregion
    }
    #endregion
}
