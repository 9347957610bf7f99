/*
 * Loads purchase workflow group collections through the inherited LoadCollection, either
 * unfiltered or narrowed by a caller-supplied entity query, validating the load span first.
 */
namespace Fenvolia.cSupport.Providers {
    using System;

    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;

    internal class PurchaseWorkflowGroupCollectionProvider: PurchaseWorkflowGroupProviderBase {
        
        internal PurchaseWorkflowGroupCollection Get(PurchaseWorkflowGroupLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query means no filter; the other Get overload rejects null, so this is the
            // only route to an unfiltered load.
            return this.LoadCollection(loadSpan, (EntityQuery)null);
        }
        
        internal PurchaseWorkflowGroupCollection Get(EntityQuery query, PurchaseWorkflowGroupLoadSpan loadSpan) {
            if (query == null) throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, query);
        }
        
        /// <summary>
        /// Derives from the other provider's definitions without adding members.
        /// </summary>
        private class DataDefinitions: PurchaseWorkflowGroupProvider.DataDefinitions {
            public DataDefinitions() { }
        }
    }
}
