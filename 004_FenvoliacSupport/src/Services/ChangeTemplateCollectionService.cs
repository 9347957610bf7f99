using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeTemplateEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeTemplateCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeTemplateCollectionService"/> class.
        /// </summary>
        private ChangeTemplateCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection Get(ChangeTemplateLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider is made per call and disposed on exit, including when Get throws.
            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection Get(EntityQuery query, ChangeTemplateLoadSpan loadSpan)
        {
            // The query is checked first, so a null query is reported ahead of any load span
            // problem.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        #region Get Methods

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetRepTemplates(ChangeTemplateLoadSpan loadSpan, ChangeType type)
        {
            // type goes to the provider unchanged; unlike GetCustomerTemplates, no overload fills
            // it in, so callers must always supply one.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.GetRepTemplates(loadSpan, type);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetCustomerTemplates(ChangeTemplateLoadSpan loadSpan)
        {
            // With no type given, ChangeType.None (no type filter) is passed on to the typed overload.
            return GetCustomerTemplates(loadSpan, ChangeType.None);
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetCustomerTemplates(ChangeTemplateLoadSpan loadSpan, ChangeType type)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.GetCustomerTemplates(loadSpan, type);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetRepWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
        {
            // The rep, customer and general workflow template lookups take only a load span; no
            // type filter reaches the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.GetRepWorkflowTemplates(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetCustomerWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
        {
            // Each lookup opens its own provider, disposed when the block exits, so these methods
            // share no state.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.GetCustomerWorkflowTemplates(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateCollection"/>.
        /// </summary>
        public static ChangeTemplateCollection GetWorkflowTemplates(ChangeTemplateLoadSpan loadSpan)
        {
            // Validation runs before the provider is created, as in every Get method of this
            // service.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateCollectionProvider provider = new ChangeTemplateCollectionProvider())
            {
                return provider.GetWorkflowTemplates(loadSpan);
            }
        }

        #endregion
    }
}
