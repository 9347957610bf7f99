using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Static wrapper only. Each call opens its own provider and disposes it before returning, so
    /// no provider is shared between calls.
    /// </summary>
    public class ActiveDirectoryDefinitionCollectionService : ServiceBase {

        #region Constructor

        #region ActiveDirectoryDefinitionCollectionService() Constructor

        /// <summary>
        /// Prevents a default instance of the <see cref="ActiveDirectoryDefinitionCollectionService"/> class from being created.
        /// </summary>
        private ActiveDirectoryDefinitionCollectionService() {
        }

        #endregion

        #endregion Constructor

        #region Provider Wrapper Methods

        #region Get(ActiveDirectoryDefinitionLoadSpan loadSpan)

        /// <summary>
        /// Gets the definitions for the specified load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static ActiveDirectoryDefinitionCollection Get(ActiveDirectoryDefinitionLoadSpan loadSpan) {
            // Definitions pending deletion are left out unless the other overload asks for them.
            return Get(loadSpan, false);
        }

        /// <summary>
        /// Gets the definitions for the specified load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="includePendingDeletion">Whether definitions pending deletion are included.</param>
        /// <returns></returns>
        public static ActiveDirectoryDefinitionCollection Get(ActiveDirectoryDefinitionLoadSpan loadSpan, Boolean includePendingDeletion) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The using block disposes the provider even when Get throws. The returned collection
            // outlives the provider.
            using (ActiveDirectoryDefinitionCollectionProvider provider = new ActiveDirectoryDefinitionCollectionProvider()) {
                return provider.Get(loadSpan, includePendingDeletion);
            }
        }

        #endregion

        #region GetDefinitionsToRun(ActiveDirectoryDefinitionLoadSpan loadSpan)

        /// <summary>
        /// Gets a collection of definitions where neither the synchronizaiton or archive job is running.
        /// </summary>
        /// <returns></returns>
        public static ActiveDirectoryDefinitionCollection GetDefinitionsToRun(ActiveDirectoryDefinitionLoadSpan loadSpan) {
            // Which definitions count as running is decided by the provider. This method only
            // checks that a span was given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (ActiveDirectoryDefinitionCollectionProvider provider = new ActiveDirectoryDefinitionCollectionProvider()) {
                return provider.GetDefinitionsToRun(loadSpan);
            }
        }
        #endregion

        #endregion
    }
}
