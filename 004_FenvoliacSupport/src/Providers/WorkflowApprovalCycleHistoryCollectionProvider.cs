/*
 * Loads collections of workflow approval cycle history records, either everything a load span
 * describes or only what an entity query selects. Both Get overloads check their arguments first
 * and then hand off to LoadCollection from the base class, so every load goes through one shared
 * path.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class WorkflowApprovalCycleHistoryCollectionProvider : WorkflowApprovalCycleHistoryProviderBase
    {
        #region Methods
        #region Get

        internal WorkflowApprovalCycleHistoryCollection Get(WorkflowApprovalCycleHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Passes null as the query, which this overload alone allows; the other overload
            // throws on a null query before calling LoadCollection.
            return LoadCollection(loadSpan, null);
        }

        internal WorkflowApprovalCycleHistoryCollection Get(
            EntityQuery query,
            WorkflowApprovalCycleHistoryLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a call with both arguments invalid
            // reports the query.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }
        #endregion Get

        #endregion Methods

        #region DataDefinitions
        /// <summary>
        /// Adds no members and only reuses the definitions of
        /// WorkflowApprovalCycleHistoryProvider.DataDefinitions.
        /// </summary>
        private class DataDefinitions : WorkflowApprovalCycleHistoryProvider.DataDefinitions
        { }
        #endregion DataDefinitions
    }
}
