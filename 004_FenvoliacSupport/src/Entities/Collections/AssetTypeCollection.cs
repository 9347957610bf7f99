/*
 * A strongly typed entity list of AssetType items, paired with the AssetTypeLoadSpan type.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections {
    public class AssetTypeCollection : EntityList<AssetType, LoadSpans.AssetTypeLoadSpan> {
        public AssetTypeCollection() {}
    }
}
