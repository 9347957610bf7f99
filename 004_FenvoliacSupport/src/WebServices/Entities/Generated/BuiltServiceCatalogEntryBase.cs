/*
 * Generated field set for built service catalog entries. Relations and collections default to null
 * and AssociatedCost to zero. BuiltServiceCatalogEntry's conversion fills them only from loaded,
 * non-new related entities.
 */
using Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class BuiltServiceCatalogEntryBase
    {
        public int Identifier;
        public string Name;
        public bool IsPlaceHolder;
        public string SelectedTemplateProductIds;
        public string Link;
        public Change Change;
        public Purchase Purchase;
        public ServiceCatalog ServiceCatalog;
        public BuiltServiceCatalogEntry Parent;
        public ConfigurationItem ConfigurationItem;
        public BuiltServiceCatalogEntryCollection Children;
        public BuiltServiceCatalogEntryCollection Dependencies;
        public BuiltServiceCatalogEntryCollection Dependents;
        public decimal AssociatedCost = 0.0m;
    }
}
