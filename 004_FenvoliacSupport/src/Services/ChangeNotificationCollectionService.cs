using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeNotificationEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeNotificationCollectionService"/> class.
        /// </summary>
        private ChangeNotificationCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeNotificationCollection"/>.
        /// </summary>
        public static ChangeNotificationCollection Get(ChangeNotificationLoadSpan loadSpan)
        {
            // The load span is validated before the provider exists, so a failure here opens no
            // provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeNotificationCollectionProvider provider = new ChangeNotificationCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeNotificationCollection"/>.
        /// </summary>
        public static ChangeNotificationCollection Get(EntityQuery query, ChangeNotificationLoadSpan loadSpan)
        {
            // Checked ahead of the load span, so ArgumentNullException names query when both
            // arguments are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            // One provider per call, disposed on exit even if Get throws; nothing is shared
            // between calls.
            using (ChangeNotificationCollectionProvider provider = new ChangeNotificationCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
    }
}
