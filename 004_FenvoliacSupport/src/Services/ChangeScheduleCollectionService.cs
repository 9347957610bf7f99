using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeScheduleEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeScheduleCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeScheduleCollectionService"/> class.
        /// </summary>
        private ChangeScheduleCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeScheduleCollection"/>.
        /// </summary>
        public static ChangeScheduleCollection Get(ChangeScheduleLoadSpan loadSpan)
        {
            // Validated before the provider is made, as in every load-span method of this service.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider per call, disposed on exit whether Get returns or throws.
            using (ChangeScheduleCollectionProvider provider = new ChangeScheduleCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeScheduleCollection"/>.
        /// </summary>
        public static ChangeScheduleCollection Get(EntityQuery query, ChangeScheduleLoadSpan loadSpan)
        {
            // The query is checked before the load span, so ArgumentNullException for query takes
            // precedence.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeScheduleCollectionProvider provider = new ChangeScheduleCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeScheduleCollection"/>.
        /// </summary>
        public static ChangeScheduleCollection GetByScheduleType(ChangeScheduleLoadSpan loadSpan, ScheduleType scheduleType, bool isCompleted)
        {
            // No overload supplies defaults for scheduleType or isCompleted; both go to the
            // provider exactly as the caller gives them.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeScheduleCollectionProvider provider = new ChangeScheduleCollectionProvider())
            {
                return provider.GetByScheduleType(loadSpan, scheduleType, isCompleted);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount()
        {
            // Forwards a null query; GetCount(EntityQuery) accepts null, whereas Get throws for
            // it.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting skips load span validation and opens the provider straight away; it is
            // disposed when the block exits.
            using (ChangeScheduleCollectionProvider provider = new ChangeScheduleCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
