using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeCustomNumberConfigEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeCustomNumberConfigCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeCustomNumberConfigCollectionService"/> class.
        /// </summary>
        private ChangeCustomNumberConfigCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNumberConfigCollection"/>.
        /// </summary>
        public static ChangeCustomNumberConfigCollection Get(ChangeCustomNumberConfigLoadSpan loadSpan)
        {
            // Validation comes before provider creation, so a failing load span never opens a
            // provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeCustomNumberConfigCollectionProvider provider = new ChangeCustomNumberConfigCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }


        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNumberConfigCollection"/>.
        /// </summary>
        public static ChangeCustomNumberConfigCollection Get(EntityQuery query, ChangeCustomNumberConfigLoadSpan loadSpan)
        {
            // This guard runs first, so a null query is reported before any load span problem and
            // before a provider is opened.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeCustomNumberConfigCollectionProvider provider = new ChangeCustomNumberConfigCollectionProvider())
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
            // Passes a null query on; the count overloads never reject null, whereas Get throws
            // for a null query.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting validates no load span and opens the provider directly; it is disposed when
            // the block exits.
            using (ChangeCustomNumberConfigCollectionProvider provider = new ChangeCustomNumberConfigCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
