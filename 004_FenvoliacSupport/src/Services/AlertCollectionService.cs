using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Provides methods for performing actions against a collection of <see cref="Alert"/>s.
    /// </summary>
    public class AlertCollectionService : ServiceBase {

        #region Constructor

        #region AlertCollectionService() Constructor

        /// <summary>
        /// Prevents a default instance of the <see cref="AlertCollectionService"/> class from being created.
        /// </summary>
        private AlertCollectionService() {
        }

        #endregion

        #endregion Constructor

        #region Provider Wrapper Methods

        #region Get(AlertLoadSpan loadSpan)

        /// <summary>
        /// Gets the specified load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static AlertCollection Get(AlertLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider is opened for each call and disposed before the result is returned.
            using (AlertCollectionProvider provider = new AlertCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        #endregion

        #region Get(EntityQuery query, AlertLoadSpan loadSpan)

        /// <summary>
        /// Gets the specified load span, using a query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static AlertCollection Get(EntityQuery query, AlertLoadSpan loadSpan) {
            // This overload rejects a null query. GetCount, by contrast, accepts null to mean no
            // criteria.
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (AlertCollectionProvider provider = new AlertCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        #endregion

        #region GetCount()

        /// <summary>
        /// Gets the entity count.
        /// </summary>
        /// <returns>The entity count.</returns>
        public static int GetCount()
        {
            // A null query asks the provider for the count without criteria.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the entity count meeting the specified query criteria.
        /// </summary>
        /// <param name="query"></param>
        /// <returns>The entity count.</returns>
        public static int GetCount(EntityQuery query)
        {
            using (AlertCollectionProvider provider = new AlertCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// These methods skip the span check the Get overloads make and hand their arguments
        /// straight to the provider.
        /// </summary>
        public static AlertCollection GetActiveAlertsForRep(AlertLoadSpan loadSpan, SupportRepresentative rep)
        {
            using (AlertCollectionProvider provider = new AlertCollectionProvider())
            {
                return provider.GetActiveAlertsForRep(loadSpan, rep);
            }
        }
        public static AlertCollection GetUnMetAlerts(AlertLoadSpan loadSpan)
        {
            using (AlertCollectionProvider provider = new AlertCollectionProvider())
            {
                return provider.GetUnMetAlerts(loadSpan);
            }
        }

        public static AlertCollection GetChildren(Alert alert, AlertLoadSpan loadSpan)
        {
            using (AlertCollectionProvider provider = new AlertCollectionProvider())
            {
                return provider.GetChildren(alert, loadSpan);
            }
        }

        #endregion
    }
}
