using System;
using System.Transactions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Provides a layer for manipulating data pertaining to <br />
    /// ProblemCustomNotificationAttachment entities.
    /// </summary>
    internal class ProblemCustomNotificationAttachmentCollectionProvider
    : ProblemCustomNotificationAttachmentProviderBase {
        /// <summary>
        /// Uses the provided criteria to load the appropriate <br />
        /// ProblemCustomNotificationAttachment entities from the data source.
        /// </summary>
        /// <param name="loadSpan">
        /// Specifies what joins should be performed, as well as what data <br />
        /// should be loaded based upon those joins.
        /// </param>
        /// <returns>A collection of ProblemCustomNotificationAttachment entities.</returns>
        internal ProblemCustomNotificationAttachmentCollection Get(ProblemCustomNotificationAttachmentLoadSpan loadSpan) {
            // Passing null as the query means no filter beyond what the load span itself
            // specifies.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Uses the provided criteria to load the appropriate <br />
        /// ProblemCustomNotificationAttachment entities from the data source.
        /// </summary>
        /// <param name="query">
        /// Additional search factors expressed by the caller.
        /// </param>
        /// <param name="loadSpan">
        /// Specifies what joins should be performed, as well as what data <br />
        /// should be loaded based upon those joins.
        /// </param>
        /// <returns>A collection of ProblemCustomNotificationAttachment entities.</returns>
        internal ProblemCustomNotificationAttachmentCollection Get(
            EntityQuery query, ProblemCustomNotificationAttachmentLoadSpan loadSpan) {
            // A null query is rejected here rather than treated as unfiltered; callers wanting
            // every row use the other overload.
            if(query == null) {
                throw new ArgumentNullException("query");
            }

            // Checked after the query so argument errors are reported in parameter order.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        #region Nested Classes

        /// <summary>
        /// Inherits the single-entity provider's column definitions so both providers describe the
        /// same table columns.
        /// </summary>
        private class DataDefinitions
        : ProblemCustomNotificationAttachmentProvider.DataDefinitions {
            public DataDefinitions() {
            }
        };
        #endregion
    }
}
