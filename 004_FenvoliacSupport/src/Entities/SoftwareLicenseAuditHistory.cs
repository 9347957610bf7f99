/*
 * Adapts the generated license audit history entity to IHistoryContainer, so it can be used
 * wherever that interface is expected.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class SoftwareLicenseAuditHistory : Fenvolia.cSupport.Entities.Generated.SoftwareLicenseAuditHistoryBase, IHistoryContainer
    {
        #region Constructors

        public SoftwareLicenseAuditHistory()
            : base(0)
        {
        }

        public SoftwareLicenseAuditHistory(int identifier)
            : base(identifier, new LoadSpans.SoftwareLicenseAuditHistoryLoadSpan(false))
        {
        }

        public SoftwareLicenseAuditHistory(int identifier, LoadSpans.SoftwareLicenseAuditHistoryLoadSpan softwareLicenseAuditHistoryLoadSpan)
            : base(identifier, softwareLicenseAuditHistoryLoadSpan)
        {
        }

        #endregion


        #region IHistoryContainer Members

        /// <summary>
        /// Fixed type code for this history kind, returned unchanged for every instance.
        /// </summary>
        public int HistoryType { get { return 1; } }

        /// <summary>
        /// License audit entries carry no worked time: the getter always returns 0 and the setter
        /// discards whatever it is given.
        /// </summary>
        public int TimeWorked
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        #endregion


        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
