using System;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Service layer for DynamicScanCollection.
    /// </summary>
    public class DynamicScanCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private DynamicScanCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS

        /// <summary>
        /// Performs a generic select and into a <see cref="DynamicScanCollection"/>. 
        /// Be wary of loading all scan types as there may potentially be a huge amount of data returned.
        /// </summary>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="DynamicScanCollection"/>.</returns>
        public static DynamicScanCollection Get(DynamicScanLoadSpan loadSpan)
        {
            // An empty EntityQuery is passed, so no query filter narrows the load. Items pending
            // deletion are left out by the next overload.
            return Get(new EntityQuery(), loadSpan);
        }		

        /// <summary>
        /// Performs a generic select and into a <see cref="DynamicScanCollection"/>.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="DynamicScanCollection"/>.</returns>
        public static DynamicScanCollection Get(EntityQuery query, DynamicScanLoadSpan loadSpan)
        {
            // Items pending deletion are excluded by default.
            return Get(query, loadSpan, false);
        }

        /// <summary>
        /// Performs a generic select and into a <see cref="DynamicScanCollection"/>.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="includePendingDeletion">True to include any items reflected as being deleted.</param>
        /// <returns>A collection of <see cref="DynamicScanCollection"/>.</returns>
        public static DynamicScanCollection Get(EntityQuery query, DynamicScanLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The query is checked before the load span, so a call with both missing reports the
            // query.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (DynamicScanCollectionProvider provider = new DynamicScanCollectionProvider())
            {
                return provider.Get(query, loadSpan, includePendingDeletion);
            }
        }

        /// <summary>
        /// Returns the scans attached to the given incident number and asset identifiers, narrowed
        /// by the query. Only the load span is validated here. The other arguments reach the
        /// provider as given.
        /// </summary>
        public static DynamicScanCollection GetAttached(DynamicScanLoadSpan loadSpan, string incidentNumber,
                                                        List<Guid> assetGuids, EntityQuery query)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (DynamicScanCollectionProvider provider = new DynamicScanCollectionProvider())
            {
                return provider.GetAttached(loadSpan, incidentNumber, assetGuids, query);
            }
        }

        #endregion
    }
}
