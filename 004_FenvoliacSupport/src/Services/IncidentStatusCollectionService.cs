/*
 * Static read operations for IncidentStatusCollection in which shorter overloads fill in defaults
 * and delegate to longer ones, so only three methods actually open an
 * IncidentStatusCollectionProvider. Defaults are false for includePendingDeletion and
 * orderByPosition, and the status-mask path uses Active, Closed, Pending, Waiting and Total when
 * called with flags but no mask. Each provider-opening method validates the load span first and
 * disposes the provider through a using block.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Service for retrieving <see cref="IncidentStatusCollection"/> instances.
    /// </summary>
    public class IncidentStatusCollectionService : ServiceBase {
        /// <summary>
        /// Private constructor keeps the class static-only.
        /// </summary>
        private IncidentStatusCollectionService() {
        }

        #region Get
        public static IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan) {
            // Excludes entries pending deletion by default.
            return Get(loadSpan, false);
        }

        public static IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan, bool includePendingDeletion) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentStatusCollectionProvider provider = new IncidentStatusCollectionProvider()) {
                return provider.Get(loadSpan, includePendingDeletion);
            }
        }

        public static IncidentStatusCollection Get(EntityQuery query, IncidentStatusLoadSpan loadSpan) {
            // Same default as Get(loadSpan): includePendingDeletion is false.
            return Get(query, loadSpan, false);
        }

        public static IncidentStatusCollection Get(EntityQuery query, IncidentStatusLoadSpan loadSpan, bool includePendingDeletion) {
            // A null query throws ArgumentNullException before the load span is validated.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentStatusCollectionProvider provider = new IncidentStatusCollectionProvider()) {
                return provider.Get(query, loadSpan, includePendingDeletion);
            }
        }

        public static IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition) {
            // This mask includes Total, unlike the four-flag default in IncidentCollectionService;
            // what that extra flag selects is left to the provider.
            return Get(loadSpan, IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting | IncidentStatusTypes.Total, includePendingDeletion, orderByPosition);
        }

        public static IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan, IncidentStatusTypes types) {
            // Both includePendingDeletion and orderByPosition default to false, so results are not
            // ordered by position.
            return Get(loadSpan, types, false, false);
        }

        public static IncidentStatusCollection Get(IncidentStatusLoadSpan loadSpan, IncidentStatusTypes types, bool includePendingDeletion, bool orderByPosition) {
            // Every overload on the status-mask path ends here, so this single ValidateLoadSpan
            // call covers all of them.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentStatusCollectionProvider provider = new IncidentStatusCollectionProvider()) {
                return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
            }
        }
        #endregion
    }
}
