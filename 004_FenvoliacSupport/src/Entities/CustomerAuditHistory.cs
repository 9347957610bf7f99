/*
 * Wraps one customer audit entry from the generated base as a history item. HistoryType reports
 * audit history, time worked is always zero, and ToString shows the Entry text.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Xml.Serialization;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class CustomerAuditHistory : Generated.CustomerAuditHistoryBase, IHistoryContainer
    {
        #region Constructors
        public CustomerAuditHistory() : base(0) { }
        public CustomerAuditHistory(int identifier) : base(identifier, new CustomerAuditHistoryLoadSpan(false)) { }
        public CustomerAuditHistory(int identifier, CustomerAuditHistoryLoadSpan customerAuditHistoryLoadSpan) : base(identifier, customerAuditHistoryLoadSpan) { }
        #endregion

        public int HistoryType
        {
            get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory; }
        }

        public int TimeWorked
        {
            get { return 0; }
            // Assigned values are discarded, so TimeWorked always reads 0.
            set { return; }
        }

        /// <summary>
        /// Sets this object, and all child objects, to a read only state.
        /// </summary>
        internal override void SetReadOnly()
        {
            // Adds nothing beyond the base cascade to Owner and Customer.
            base.SetReadOnly();
        }

        public override string ToString()
        {
            return Entry;
        }
    }
}
