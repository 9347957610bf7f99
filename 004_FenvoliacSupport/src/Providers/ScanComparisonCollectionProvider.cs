using System;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Data Access Layer Provider for collections of the ScanComparison class.
    /// </summary>
    internal class ScanComparisonCollectionProvider : ScanComparisonProviderBase {

        #region Get Methods...

        /// <summary>
        /// Requests a collection of entities.
        /// </summary>
        /// <param name="loadSpan">A load span that defines which portions of an entity are populated.</param>
        /// <returns>A collection of fully or partially populated entities.</returns>
        internal ScanComparisonCollection Get(ScanComparisonLoadSpan loadSpan) {
            // Validate pre API call contracts.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Return now populated entities.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Requests a collection of entities.
        /// </summary>
        /// <param name="query">Filters, excludes and sorts the entities that will be contained within the collection.</param>
        /// <param name="loadSpan">A load span that defines which portions of an entity are populated.</param>
        /// <returns>A collection of fully or partially populated entities.</returns>
        internal ScanComparisonCollection Get(EntityQuery query, ScanComparisonLoadSpan loadSpan) {
            // Validate pre API call contracts.
            if (query == null) { throw new ArgumentNullException("query"); }
            // A null query throws here instead of meaning "no filter"; callers wanting every
            // record use the overload without a query, which passes null to LoadCollection itself.
            // The query is checked before the load span, so when both are invalid the query error
            // is the one raised.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Return now populated entities.
            return LoadCollection(loadSpan, query);
        }

        #endregion

        #region Inner Classes...
		
		/// <summary>
        /// Defines extra data contracts for the ScanComparison class.
        /// </summary>
        private class DataDefinitions : ScanComparisonProvider.DataDefinitions { }

        #endregion
    }
}
