using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeWorkflowEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeWorkflowCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkflowCollectionService"/> class.
        /// </summary>
        private ChangeWorkflowCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowCollection"/>.
        /// </summary>
        public static ChangeWorkflowCollection Get(ChangeWorkflowLoadSpan loadSpan)
        {
            // The load span is validated before the provider is created, so a failure opens no
            // provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeWorkflowCollectionProvider provider = new ChangeWorkflowCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowCollection"/>.
        /// </summary>
        public static ChangeWorkflowCollection Get(EntityQuery query, ChangeWorkflowLoadSpan loadSpan)
        {
            // Checked ahead of the load span, so a null query is reported first.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            // One provider per call, disposed on exit even if Get throws.
            using (ChangeWorkflowCollectionProvider provider = new ChangeWorkflowCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
    }
}
