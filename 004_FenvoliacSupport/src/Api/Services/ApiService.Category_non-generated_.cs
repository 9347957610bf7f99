/*
 * Serves category data to the API: single and queried reads, a hierarchy path string, and root,
 * child and allowed-category lists filtered by a representative's groups. Reads that take a
 * property list build a CategoryLoadSpan through BuildCategoryLoadSpan. That builder recurses into
 * the Children span for "Children."-prefixed paths. The group-filtered reads load only the Entry
 * field and convert the API group lists to domain collections before calling the category
 * collection service. Results are converted back to API entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using APIEntity = Fenvolia.cSupport.Api.Entities;
using Entity = Fenvolia.cSupport.Entities;
using Service = Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region Category

        public APIEntity.Category GetCategory(int identifier, List<string> propertiesToLoad)
        {
            CategoryLoadSpan span = new CategoryLoadSpan();
            BuildCategoryLoadSpan(span, propertiesToLoad);
            return (APIEntity.Category)Service.CategoryService.Get(identifier, span);
        }

        public List<APIEntity.Category> GetCategoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            CategoryLoadSpan span = new CategoryLoadSpan();
            BuildCategoryLoadSpan(span, propertiesToLoad);
            return CategoryCollection.ConvertToApiList(Service.CategoryCollectionService.Get(query, span));
        }

        /// <summary>
        /// Only the category's Identifier is used; the stored category is reloaded with Entry and
        /// Parent so ToString can build the path with the given separator.
        /// </summary>
        public string GetCategoryHierarchyString(APIEntity.Category category, string separator)
        {
            Entity.LoadSpans.CategoryLoadSpan span = new Entity.LoadSpans.CategoryLoadSpan();
            span.Entry.Load = true;
            span.Parent.Load = true;

            Entity.Category category_ = Service.CategoryService.Get(category.Identifier, span);
            return category_.ToString(separator);
        }

        /// <summary>
        /// Loads just Entry for each root category, and which roots the groups allow is decided by
        /// the collection service.
        /// </summary>
        public List<APIEntity.Category> GetRootCategoryCollection(List<APIEntity.Group> repGroups)
        {
            CategoryLoadSpan span = new CategoryLoadSpan();
            span.Entry.Load = true;
            return CategoryCollection.ConvertToApiList(Service.CategoryCollectionService.GetRootCategories(span, GroupCollection.ConvertFromApiList(repGroups)));
        }

        public List<APIEntity.Category> GetCategoryChildrenCollection(APIEntity.Category category, List<APIEntity.Group> repGroups)
        {
            CategoryLoadSpan span = new CategoryLoadSpan();
            span.Entry.Load = true;
            // The API category is cast to the domain type, and the children list loads only Entry,
            // like the root list.
            return CategoryCollection.ConvertToApiList(Service.CategoryCollectionService.GetCategoryChildren((Entity.Category)category, span, GroupCollection.ConvertFromApiList(repGroups)));
        }

        public List<APIEntity.Category> GetAllowedCagetoriesForRep(List<APIEntity.Category> allCategories, List<APIEntity.Group> repGroups)
        {
            // Works on categories the caller already holds, so no load span is built here.
            return CategoryCollection.ConvertToApiList(Service.CategoryCollectionService.GetAllowedCagetoriesForRep(CategoryCollection.ConvertFromApiList(allCategories), GroupCollection.ConvertFromApiList(repGroups)));
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildCategoryLoadSpan(CategoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" covers Entry, CustomFieldCollectionIdentifier and Children, and skips the
            // per-name loop.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadCategoryProperty(loadspan, "Entry");
                LoadCategoryProperty(loadspan, "CustomFieldCollectionIdentifier");
                LoadCategoryProperty(loadspan, "Children");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadCategoryProperty(loadspan, propertyToLoad);
            }

            {
                // Strips the first segment of each "Children." path and recurses into the child
                // span. For example "Children.Children.Entry" becomes "Children.Entry" at the
                // first level and "Entry" at the second, which sets Entry on the grandchild span.
                List<string> childrenSpanProps = new List<string>();
                foreach (string prop in propertiesToLoad)
                {
                    if (prop.StartsWith("Children."))
                        childrenSpanProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                // Recursion stops once no name starts with "Children.", so its depth is bounded by
                // the longest path given.
                if (childrenSpanProps.Count > 0)
                    BuildCategoryLoadSpan(loadspan.Children, childrenSpanProps);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadCategoryProperty(CategoryLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive, and unknown names are ignored.
            switch (propertyToLoad)
            {
                case "Entry":
                    loadspan.Entry.Load = true;
                    break;
                case "CustomFieldCollectionIdentifier":
                    loadspan.CustomFieldCollectionIdentifier.Load = true;
                    break;
                case "Children":
                    loadspan.Children.Load = true;
                    break;
            }
        }

        #endregion
    }
}
