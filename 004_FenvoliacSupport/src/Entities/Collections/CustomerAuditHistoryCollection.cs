/*
 * A strongly typed entity list of CustomerAuditHistory items, paired with the
 * CustomerAuditHistoryLoadSpan type.
 */
namespace Fenvolia.cSupport.Entities.Collections {
    public class CustomerAuditHistoryCollection : EntityList<CustomerAuditHistory, LoadSpans.CustomerAuditHistoryLoadSpan> {
        public CustomerAuditHistoryCollection() {}
    }
}
