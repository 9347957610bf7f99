/*
 * A strongly typed entity list of Asset items, paired with AssetLoadSpan.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections {
    public class AssetCollection : EntityList<Asset, LoadSpans.AssetLoadSpan> {
        public AssetCollection() {}
    }
}
