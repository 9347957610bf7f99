using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeSLAHistoryEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeSLAHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeSLAHistoryCollectionService"/> class.
        /// </summary>
        private ChangeSLAHistoryCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeSLAHistoryCollection"/>.
        /// </summary>
        public static ChangeSLAHistoryCollection Get(ChangeSLAHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // One provider per call, disposed when the block exits, including on exceptions.
            using (ChangeSLAHistoryCollectionProvider provider = new ChangeSLAHistoryCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeSLAHistoryCollection"/>.
        /// </summary>
        public static ChangeSLAHistoryCollection Get(EntityQuery query, ChangeSLAHistoryLoadSpan loadSpan)
        {
            // The query is checked first, so ArgumentNullException names query when both arguments
            // are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeSLAHistoryCollectionProvider provider = new ChangeSLAHistoryCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeSLAHistoryCollection"/>.
        /// </summary>
        public static ChangeSLAHistoryCollection Get(Change change, ChangeSLAHistoryLoadSpan loadSpan)
        {
            // change.Number is read before any validation, so a null change throws
            // NullReferenceException before the load span is ever checked.
            return Get(loadSpan, change.Number);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeSLAHistoryCollection"/>.
        /// </summary>
        public static ChangeSLAHistoryCollection Get(ChangeSLAHistoryLoadSpan loadSpan, string changeNumber)
        {
            // changeNumber is not checked here; null or empty values go to the provider unchanged.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeSLAHistoryCollectionProvider provider = new ChangeSLAHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, changeNumber);
            }
        }
    }
}
