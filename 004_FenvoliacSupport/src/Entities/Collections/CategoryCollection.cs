/*
 * A typed entity list of Category items, with conversions to and from API Category lists. Incoming
 * items go through Category's explicit operator, which copies only Identifier, Entry and
 * CustomFieldCollectionIdentifier.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections {
    public class CategoryCollection : EntityList<Category, LoadSpans.CategoryLoadSpan> {
        public CategoryCollection() {}

        #region Api Support

        /// <summary>
        /// Keeps the input order. An empty list gives an empty collection.
        /// </summary>
        public static CategoryCollection ConvertFromApiList(List<Api.Entities.Category> apiCategoryList) {
            CategoryCollection categoryCollection = new CategoryCollection();
            foreach (Api.Entities.Category apiCategory in apiCategoryList) {
                categoryCollection.Add((Category)apiCategory);
            }
            return categoryCollection;
        }

        /// <summary>
        /// Returns a new List with one cast API Category per entity, in collection order.
        /// </summary>
        public static List<Api.Entities.Category> ConvertToApiList(CategoryCollection CategoryCollection) {
            List<Api.Entities.Category> apiCategoryList = new List<Api.Entities.Category>();
            foreach (Category Category in CategoryCollection) {
                apiCategoryList.Add((Api.Entities.Category)Category);
            }
            return apiCategoryList;
        }

        #endregion
    }
}
