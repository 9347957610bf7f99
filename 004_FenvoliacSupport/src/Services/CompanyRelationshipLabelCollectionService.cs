using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with CompanyRelationshipLabelEntity objects.  This type cannot be inherited.
    /// </summary>
    public class CompanyRelationshipLabelCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyRelationshipLabelCollectionService"/> class.
        /// </summary>
        private CompanyRelationshipLabelCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="CompanyRelationshipLabelCollection"/>.
        /// </summary>
        public static CompanyRelationshipLabelCollection Get(CompanyRelationshipLabelLoadSpan loadSpan)
        {
            // orderByPosition defaults to false here, whereas ChangeStatusCollectionService
            // defaults it to true.
            return Get(loadSpan, false);
        }

        /// <summary>
        /// Gets a collection of type <see cref="CompanyRelationshipLabelCollection"/>.
        /// </summary>
        public static CompanyRelationshipLabelCollection Get(CompanyRelationshipLabelLoadSpan loadSpan, bool orderByPosition)
        {
            // Validated before the provider is made, so a failing load span opens no provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (CompanyRelationshipLabelCollectionProvider provider = new CompanyRelationshipLabelCollectionProvider())
            {
                return provider.Get(loadSpan, orderByPosition);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="CompanyRelationshipLabelCollection"/>.
        /// </summary>
        public static CompanyRelationshipLabelCollection Get(EntityQuery query, CompanyRelationshipLabelLoadSpan loadSpan)
        {
            // The query overload takes no orderByPosition; the ordering choice exists only on the
            // load-span overloads.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (CompanyRelationshipLabelCollectionProvider provider = new CompanyRelationshipLabelCollectionProvider())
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
            // Counting validates no load span; the provider is disposed when the block exits,
            // including on exceptions.
            using (CompanyRelationshipLabelCollectionProvider provider = new CompanyRelationshipLabelCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
