using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeWorkflowGroupEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeWorkflowGroupCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkflowGroupCollectionService"/> class.
        /// </summary>
        private ChangeWorkflowGroupCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowGroupCollection"/>.
        /// </summary>
        public static ChangeWorkflowGroupCollection Get(ChangeWorkflowGroupLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Each call gets its own provider, disposed on exit even if Get throws.
            using (ChangeWorkflowGroupCollectionProvider provider = new ChangeWorkflowGroupCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowGroupCollection"/>.
        /// </summary>
        public static ChangeWorkflowGroupCollection Get(EntityQuery query, ChangeWorkflowGroupLoadSpan loadSpan)
        {
            // The query is checked first, so a null query is reported before any load span
            // problem.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeWorkflowGroupCollectionProvider provider = new ChangeWorkflowGroupCollectionProvider())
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
            // Passes a null query on; the count path has no null guard, unlike Get, which throws
            // for null.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counting validates no load span; the provider is opened directly and disposed when
            // the block exits.
            using (ChangeWorkflowGroupCollectionProvider provider = new ChangeWorkflowGroupCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion
    }
}
