using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeWorkflowDefinitionEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeWorkflowDefinitionCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkflowDefinitionCollectionService"/> class.
        /// </summary>
        private ChangeWorkflowDefinitionCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowDefinitionCollection"/>.
        /// </summary>
        public static ChangeWorkflowDefinitionCollection Get(ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            // Validation comes first, so a failing load span never opens a provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeWorkflowDefinitionCollectionProvider provider = new ChangeWorkflowDefinitionCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeWorkflowDefinitionCollection"/>.
        /// </summary>
        public static ChangeWorkflowDefinitionCollection Get(EntityQuery query, ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            // The query is checked before the load span, so ArgumentNullException for query takes
            // precedence when both are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider per call, disposed when the block exits, whether Get returns or
            // throws.
            using (ChangeWorkflowDefinitionCollectionProvider provider = new ChangeWorkflowDefinitionCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }
    }
}
