/*
 * A strongly typed entity list of CompanyAuditHistory items, paired with their load span type.
 */
namespace Fenvolia.cSupport.Entities.Collections {
    public class CompanyAuditHistoryCollection : EntityList<CompanyAuditHistory, LoadSpans.CompanyAuditHistoryLoadSpan> {
        public CompanyAuditHistoryCollection() {}
    }
}
