using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeWorkHistoryEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeWorkHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistoryCollectionService"/> class.
        /// </summary>
        private ChangeWorkHistoryCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkHistoryCollection"/>.
        /// </summary>
        public static ChangeWorkHistoryCollection Get(ChangeWorkHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeWorkHistoryCollectionProvider provider = new ChangeWorkHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkHistoryCollection"/>.
        /// </summary>
        public static ChangeWorkHistoryCollection Get(EntityQuery query, ChangeWorkHistoryLoadSpan loadSpan)
        {
            // The query is checked before the load span, so ArgumentNullException names query when
            // both are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeWorkHistoryCollectionProvider provider = new ChangeWorkHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkHistoryCollection"/>.
        /// </summary>
        public static ChangeWorkHistoryCollection Get(Change change, ChangeWorkHistoryLoadSpan loadSpan)
        {
            // change.Number is read before validation, so a null change throws
            // NullReferenceException before the load span is checked.
            return Get(loadSpan, change.Number);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkHistoryCollection"/>.
        /// </summary>
        public static ChangeWorkHistoryCollection Get(ChangeWorkHistoryLoadSpan loadSpan, string changeNumber)
        {
            // changeNumber is not checked; null or empty values reach the provider unchanged.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider per call, disposed on exit even when Get throws.
            using (ChangeWorkHistoryCollectionProvider provider = new ChangeWorkHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, changeNumber);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount()
        {
            // Forwards null; GetCount(EntityQuery) accepts a null query, whereas Get rejects one.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // No load span is validated for counts; the provider is created directly and disposed
            // when the block exits.
            using (ChangeWorkHistoryCollectionProvider provider = new ChangeWorkHistoryCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
