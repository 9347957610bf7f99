/*
 * Static read operations for IncidentSLAHistoryCollection. Each method validates its load span
 * through ServiceBase.ValidateLoadSpan, opens a new IncidentSLAHistoryCollectionProvider in a
 * using block, returns the result of one provider call and disposes the provider, so calls share
 * no provider state.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Service for retrieving <see cref="IncidentSLAHistoryCollection"/> instances.
    /// </summary>
    public class IncidentSLAHistoryCollectionService : ServiceBase {
        /// <summary>
        /// Private constructor keeps the class static-only.
        /// </summary>
        private IncidentSLAHistoryCollectionService() {
        }

        #region Get
        public static IncidentSLAHistoryCollection Get(IncidentSLAHistoryLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentSLAHistoryCollectionProvider provider = new IncidentSLAHistoryCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// query is null-checked before the span is validated, so a null query throws
        /// ArgumentNullException first.
        /// </summary>
        public static IncidentSLAHistoryCollection Get(EntityQuery query, IncidentSLAHistoryLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentSLAHistoryCollectionProvider provider = new IncidentSLAHistoryCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Get the list of the IncidentSLAHistory details with the provided incident number
        /// and the provided load span.
        /// </summary>
        public static IncidentSLAHistoryCollection Get(IncidentSLAHistoryLoadSpan loadSpan, string incidentNumber) {
            // incidentNumber is a string forwarded without a null or empty check at this layer;
            // filtering by it happens in the provider.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentSLAHistoryCollectionProvider provider = new IncidentSLAHistoryCollectionProvider()) {
                return provider.Get(loadSpan, incidentNumber);
            }
        }
        #endregion
    }
}
