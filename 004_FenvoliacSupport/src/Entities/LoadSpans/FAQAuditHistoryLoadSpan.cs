/*
 * Describes which parts of an FAQ audit-history record to load. It adds nothing to the generated
 * base, which owns CreatedDate, Entry, Owner and FAQEntry. The constructors only pick defaults and
 * forward to the base, and each override calls straight through, so FAQAuditHistoryLoadSpanBase
 * decides every result.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class FAQAuditHistoryLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.FAQAuditHistoryLoadSpanBase
    {
        #region Constructors
        /// <summary>
        /// Starts with loadAllProperties false and no instantiating span by chaining to the
        /// internal two-argument constructor.
        /// </summary>
        public FAQAuditHistoryLoadSpan()
            : this(false, null)
        {
        }
        public FAQAuditHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Used when another span creates this one as a child, with that span passed as
        /// instantiatingLoadSpan.
        /// </summary>
        internal FAQAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }

        /// <summary>
        /// The base copy constructor rebuilds Owner and FAQEntry only where the source marks them
        /// loaded.
        /// </summary>
        internal FAQAuditHistoryLoadSpan(FAQAuditHistoryLoadSpan loadSpan)
            : base(loadSpan)
        { }
        #endregion

        #region Properties
        internal override bool LoadProperties
        {
            get { return base.LoadProperties; }
        }

        /// <summary>
        /// True when any of CreatedDate, Entry, Owner or FAQEntry reports LoadSpanState.Dirty, as
        /// checked by the base's IsBaseDirty.
        /// </summary>
        public bool IsDirty
        {
            get { return base.IsBaseDirty; }
        }

        private bool IsBaseDirty
        {
            get { return true; }
        }
        #endregion

        #region Methods
        internal override void Merge(FAQAuditHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
        #endregion
    }
}
