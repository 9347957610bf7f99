/*
 * Static read operations for KnowledgeEntryAuditHistoryCollection. Each method validates its load
 * span through ServiceBase.ValidateLoadSpan, opens a new
 * KnowledgeEntryAuditHistoryCollectionProvider in a using block, returns the result of one
 * provider call and disposes the provider.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Service for retrieving <see cref="KnowledgeEntryAuditHistoryCollection"/> instances.
    /// </summary>
    public class KnowledgeEntryAuditHistoryCollectionService : ServiceBase {
        /// <summary>
        /// Private constructor keeps the class static-only.
        /// </summary>
        private KnowledgeEntryAuditHistoryCollectionService() {
        }

        #region Get
        public static KnowledgeEntryAuditHistoryCollection Get(KnowledgeEntryAuditHistoryLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (KnowledgeEntryAuditHistoryCollectionProvider provider = new KnowledgeEntryAuditHistoryCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// A null query throws ArgumentNullException before the load span is validated.
        /// </summary>
        public static KnowledgeEntryAuditHistoryCollection Get(EntityQuery query, KnowledgeEntryAuditHistoryLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (KnowledgeEntryAuditHistoryCollectionProvider provider = new KnowledgeEntryAuditHistoryCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Get the list of the KnowledgeEntryAuditHistory details for the provided knowledge entry
        /// and the provided load span.
        /// </summary>
        public static KnowledgeEntryAuditHistoryCollection Get(KnowledgeEntryAuditHistoryLoadSpan loadSpan, int knowledgeID) {
            // knowledgeID is forwarded without a range check, so zero or negative values reach the
            // provider as given.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (KnowledgeEntryAuditHistoryCollectionProvider provider = new KnowledgeEntryAuditHistoryCollectionProvider()) {
                return provider.Get(loadSpan, knowledgeID);
            }
        }
        #endregion
    }
}
