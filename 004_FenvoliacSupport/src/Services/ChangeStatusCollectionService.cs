using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeStatusEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeStatusCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeStatusCollectionService"/> class.
        /// </summary>
        private ChangeStatusCollectionService() { }

        #region Get Methods

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan)
        {
            // includePendingDeletion defaults to false. Full chain: Get(span) to Get(span, false)
            // to Get(span, false, true) to Get(span, ChangeStatusTypes.AllValues, false, true).
            return Get(loadSpan, false);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // orderByPosition defaults to true here, while the query overloads take no ordering
            // argument at all.
            return Get(loadSpan, includePendingDeletion, true);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(EntityQuery query, ChangeStatusLoadSpan loadSpan)
        {
            // includePendingDeletion defaults to false, matching the load-span-only overloads.
            return Get(query, loadSpan, false);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(EntityQuery query, ChangeStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The query is checked before the load span, so a null query is reported first.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeStatusCollectionProvider provider = new ChangeStatusCollectionProvider())
            {
                return provider.Get(query, loadSpan, includePendingDeletion);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition)
        {
            // Every status type is requested when the caller names none.
            return Get(loadSpan, ChangeStatusTypes.AllValues, includePendingDeletion, orderByPosition);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, ChangeStatusTypes types)
        {
            // Same defaults as Get(loadSpan): includePendingDeletion false, orderByPosition true;
            // only the type filter varies.
            return Get(loadSpan, types, false, true);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeStatusCollection"/>.
        /// </summary>
        public static ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, ChangeStatusTypes types, bool includePendingDeletion, bool orderByPosition)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeStatusCollectionProvider provider = new ChangeStatusCollectionProvider())
            {
                return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount()
        {
            // Null query with includePendingDeletion false, the same default the Get overloads
            // use.
            return GetCount(null, false);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(bool includePendingDeletion)
        {
            return GetCount(null, includePendingDeletion);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            return GetCount(query, false);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query, bool includePendingDeletion)
        {
            // Counting validates no load span, and query may be null here, unlike in Get.
            using (ChangeStatusCollectionProvider provider = new ChangeStatusCollectionProvider())
            {
                return provider.GetCollectionCount(query, includePendingDeletion);
            }
        }

        #endregion
    }
}
