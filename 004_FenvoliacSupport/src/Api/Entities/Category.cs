/*
 * Converts a data-layer category tree into serializable API categories, copying the entry text,
 * the custom field collection identifier and the children only where the entity's load span shows
 * them as requested or loaded.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
   [DataContract(Namespace = "http://fenvolia.example/")]
   public class Category
   {
      int _identifier;

      private string _entry;
      /// <summary>
      /// Null means the children were not loaded; an empty list means they were loaded and there
      /// are none.
      /// </summary>
      private List<Category> _children;
      private int _customFieldCollectionIdentifier;

      #region Properties ------------------------------------
      [DataMember]
      public int Identifier
      {
         get { return _identifier; }
         set { _identifier = value; }
      }

      [DataMember]
      public string Entry
      {
         get { return _entry; }
         set { _entry = value; }
      }

      [DataMember]
      public List<Category> Children
      {
         get { return _children; }
         set { _children = value; }
      }
      [DataMember]
      public int CustomFieldCollectionIdentifier
      {
         get { return _customFieldCollectionIdentifier; }
         set { _customFieldCollectionIdentifier = value; }
      }
      #endregion --------------------------------------------

      #region Cast methods
      public static explicit operator Category(Fenvolia.cSupport.Entities.Category categoryEntity)
      {
         var categoryApi = new Category();
         // Identifier is copied regardless of the load span.
         categoryApi.Identifier = categoryEntity.Identifier;

         if (categoryEntity.LoadSpan.Entry.Load || 
            categoryEntity.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            categoryApi.Entry = categoryEntity.Entry;
         }

         // Left at 0 when not loaded.
         if (categoryEntity.LoadSpan.CustomFieldCollectionIdentifier.Load ||
            categoryEntity.LoadSpan.CustomFieldCollectionIdentifier.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            categoryApi.CustomFieldCollectionIdentifier = categoryEntity.CustomFieldCollectionIdentifier;
         }

         // Each child goes through this same operator, so the conversion recurses down the tree
         // and each child's own load span decides which of its fields are copied; the depth
         // reached follows how far the entity tree was loaded.
         if (categoryEntity.LoadSpan.Children.Load ||
             categoryEntity.LoadSpan.Children.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            categoryApi.Children = new List<Category>();
            foreach (Fenvolia.cSupport.Entities.Category childCategory in categoryEntity.Children)
            {
               categoryApi.Children.Add((Category)childCategory);
            }
         }
         
         return categoryApi;
      }
      #endregion
   }
}
