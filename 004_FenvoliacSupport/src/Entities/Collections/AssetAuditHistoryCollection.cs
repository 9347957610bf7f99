/*
 * A strongly typed entity list of AssetAuditHistory items, paired with their load span type.
 */
namespace Fenvolia.cSupport.Entities.Collections {
    public class AssetAuditHistoryCollection : EntityList<AssetAuditHistory, LoadSpans.AssetAuditHistoryLoadSpan> {
        public AssetAuditHistoryCollection() {}
    }
}
