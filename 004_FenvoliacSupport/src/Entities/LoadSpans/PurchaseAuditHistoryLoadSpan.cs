namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for purchase audit history rows; every member defers to the generated base.
    /// </summary>
    public class PurchaseAuditHistoryLoadSpan
        : Generated.PurchaseAuditHistoryLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseAuditHistoryLoadSpan"/> class.
        /// </summary>
        public PurchaseAuditHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseAuditHistoryLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseAuditHistory properties will be loaded.</param>
        public PurchaseAuditHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// The instantiating span is the owning parent; a top-level span gets null from the public
        /// constructors.
        /// </summary>
        internal PurchaseAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal PurchaseAuditHistoryLoadSpan(PurchaseAuditHistoryLoadSpan loadSpan)
            : base(loadSpan)
        {

        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty;
            }
        }

        bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Nothing beyond the base needs merging, as this class declares no child spans.
        /// </summary>
        internal override void Merge(PurchaseAuditHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
