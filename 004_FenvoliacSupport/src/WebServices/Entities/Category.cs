/*
 * Converts a domain category into the web-service Category. Scalar fields are copied straight
 * across, and the parent is rebuilt through CategoryService.Get.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class Category : CategoryBase
    {
        public static explicit operator Category( Fenvolia.cSupport.Entities.Category categoryEntity )
        {
            Category category = new Category();

            category.Identifier = categoryEntity.Identifier;
            category.Guid = categoryEntity.Guid;
            category.Entry = categoryEntity.Entry;
            category.Level = categoryEntity.Level;
            category.HasChildren = categoryEntity.HasChildren;
            category.CallScript = categoryEntity.CallScript;
            category.CustomFieldCollectionIdentifier = categoryEntity.CustomFieldCollectionIdentifier;
            category.AvailableToCustomers = categoryEntity.AvailableToCustomers;
            category.SlaID = categoryEntity.SlaID;

            // The parent is fetched only when its load span is not Unloaded and the parent is not
            // new. Get receives the same load span, and its result is cast with this same
            // operator, which may then fetch that parent's own parent. Children is never assigned
            // here, so it stays null.
            if( categoryEntity.LoadSpan.Parent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded && !categoryEntity.Parent.IsNew ) {
                category.Parent = (Category) Fenvolia.cSupport.Services.CategoryService.Get( categoryEntity.Parent.Identifier, categoryEntity.LoadSpan );
            }

            return category;
        }
    }
}
