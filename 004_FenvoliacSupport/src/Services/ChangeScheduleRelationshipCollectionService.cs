using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeScheduleRelationshipEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeScheduleRelationshipCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeScheduleRelationshipCollectionService"/> class.
        /// </summary>
        private ChangeScheduleRelationshipCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeScheduleRelationshipCollection"/>.
        /// </summary>
        public static ChangeScheduleRelationshipCollection Get(ChangeScheduleRelationshipLoadSpan loadSpan)
        {
            // Validated before any provider is made.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Each call gets its own provider, disposed on exit even when Get throws.
            using (ChangeScheduleRelationshipCollectionProvider provider = new ChangeScheduleRelationshipCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }


        /// <summary>
        /// Gets a collection of type <see cref="ChangeScheduleRelationshipCollection"/>.
        /// </summary>
        public static ChangeScheduleRelationshipCollection Get(EntityQuery query, ChangeScheduleRelationshipLoadSpan loadSpan)
        {
            // The null check comes before load span validation, so a null query is always reported
            // first.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeScheduleRelationshipCollectionProvider provider = new ChangeScheduleRelationshipCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount()
        {
            // Passes null on; the count path has no null guard for query, unlike Get.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // No load span is involved in counting; the provider is created directly and disposed
            // when the block exits.
            using (ChangeScheduleRelationshipCollectionProvider provider = new ChangeScheduleRelationshipCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
