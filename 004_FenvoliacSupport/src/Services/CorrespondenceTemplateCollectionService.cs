using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static service for correspondence template lists, with in-memory filtering by category.
	/// </summary>
	public class CorrespondenceTemplateCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CorrespondenceTemplateCollectionService() { }
		#endregion

		#region Methods
        /// <summary>
        /// Gets the entire CorrespondenceTemplateCollection filtered by the load span.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceTemplateCollection Get(CorrespondenceTemplateLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceTemplateCollectionProvider provider = new CorrespondenceTemplateCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceTemplateCollection filtered by the specified criteria, and load span.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceTemplateCollection Get(EntityQuery query, CorrespondenceTemplateLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceTemplateCollectionProvider provider = new CorrespondenceTemplateCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceTemplateCollection filtered on active status, the container type
        /// provided as an argument, and the load span.
        /// </summary>
        /// <param name="containerType"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceTemplateCollection GetActiveTemplates(CorrespondenceTemplateContainerType containerType,
            CorrespondenceTemplateLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceTemplateCollectionProvider provider = new CorrespondenceTemplateCollectionProvider()) {
                return provider.GetActiveTemplates(containerType, loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceTemplateCollection filtered on the currently associated categories,
        /// the provided category, and on the load span.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal static CorrespondenceTemplateCollection GetTemplatesAssociatedWithCategory(Category category,
            CorrespondenceTemplateLoadSpan loadSpan) {
            // The category is validated before the load span. The names passed here are the ones
            // reported if validation fails.
            ValidateEntity(category, "Category");
            ValidateLoadSpan(loadSpan, "CorrespondenceTemplateLoadSpan");
            using (CorrespondenceTemplateCollectionProvider provider = new CorrespondenceTemplateCollectionProvider()) {
                return provider.GetTemplatesAssociatedWithCategory(category, loadSpan);
            }
        }

        /// <summary>
        /// Filter the provided collection of templates by the provided category collection.
        /// </summary>
        /// <param name="templates"></param>
        /// <param name="categoryCollection"></param>
        /// <returns></returns>
        public static CorrespondenceTemplateCollection FilterByCategories(CorrespondenceTemplateCollection templates, CategoryCollection categoryCollection) {
            // Builds a new collection and keeps the input order; the templates argument is not
            // modified. An empty category collection keeps only templates without associated
            // categories.
            CorrespondenceTemplateCollection templateCollection = new CorrespondenceTemplateCollection();
            foreach (CorrespondenceTemplate template in templates) {
                if (ShowTemplateForCategories(template, categoryCollection)) {
                    templateCollection.Add(template);
                }
            }
            return templateCollection;
        }

        /// <summary>
        /// Determine if the given template has no associated categories, or is associated with
        /// any parent categories of the provided categories.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="categories"></param>
        /// <returns></returns>
        private static bool ShowTemplateForCategories(CorrespondenceTemplate template, CategoryCollection categories) {
            // A template with no associated categories is shown for any categories, even none.
            // Otherwise at least one category must match.
            if (template.AssociatedCategories.Count > 0) {
                foreach (Category category in categories) {
                    if (ShowTemplateForCategory(template, category)) {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determine if the given template is associated with any parent categories
        /// of the provided category.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        private static bool ShowTemplateForCategory(CorrespondenceTemplate template, Category category) {
            // Only the category's ParentCategories are matched. The category itself counts only if
            // that collection holds it. For example, a template associated with A is shown for
            // category C whose parents are {A, B}.
            CategoryCollection parentCategories = category.ParentCategories;
            foreach (Category parentCategory in parentCategories) {
                // The match depends on the equality that AssociatedCategories.Contains uses.
                if (template.AssociatedCategories.Contains(parentCategory)) {
                    return true;
                }
            }
            return false;
        }
		#endregion
	}

}
