/*
 * Static read operations for IncidentTemplateCollection. Each method validates its load span,
 * opens a new IncidentTemplateCollectionProvider in a using block and returns one provider call's
 * result. The general Get overloads and the two template-specific lookups go to different provider
 * methods, so plain templates and workflow templates are selected by the provider rather than by
 * this class.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Service for retrieving <see cref="IncidentTemplateCollection"/> instances.
    /// </summary>
    public class IncidentTemplateCollectionService : ServiceBase {
        /// <summary>
        /// Private constructor keeps the class static-only.
        /// </summary>
        private IncidentTemplateCollectionService() {
        }

        #region Get
        public static IncidentTemplateCollection Get(IncidentTemplateLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentTemplateCollectionProvider provider = new IncidentTemplateCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// A null query throws ArgumentNullException before the load span is validated.
        /// </summary>
        public static IncidentTemplateCollection Get(EntityQuery query, IncidentTemplateLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentTemplateCollectionProvider provider = new IncidentTemplateCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets the incident templates.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>List of issues that are templates.</returns>
        public static IncidentTemplateCollection GetIncidentTemplates(IncidentTemplateLoadSpan loadSpan) {
            // Calls the provider's dedicated template lookup rather than Get(loadSpan), so the set
            // returned can differ from the unfiltered load.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentTemplateCollectionProvider provider = new IncidentTemplateCollectionProvider()) {
                return provider.GetIncidentTemplates(loadSpan);
            }
        }

        /// <summary>
        /// Gets the incident workflow templates.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        public static IncidentTemplateCollection GetIncidentWorkflowTemplates(IncidentTemplateLoadSpan loadSpan) {
            // Separate provider entry point from GetIncidentTemplates; the two lookups share only
            // the span validation done here.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentTemplateCollectionProvider provider = new IncidentTemplateCollectionProvider()) {
                return provider.GetIncidentWorkflowTemplates(loadSpan);
            }
        }
        #endregion
    }
}
