namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for purchase approval history entries, adding nothing to the generated base.
    /// </summary>
    public class PurchaseApprovalHistoryLoadSpan
        : Generated.PurchaseApprovalHistoryLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseApprovalHistoryLoadSpan"/> class.
        /// </summary>
        public PurchaseApprovalHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseApprovalHistoryLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseApprovalHistory properties will be loaded.</param>
        public PurchaseApprovalHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// A non-null instantiating span means this span was created as a child of that span.
        /// </summary>
        internal PurchaseApprovalHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal PurchaseApprovalHistoryLoadSpan(PurchaseApprovalHistoryLoadSpan loadSpan)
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

        /// <summary>
        /// Reflects the base dirty flag only.
        /// </summary>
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

        internal override void Merge(PurchaseApprovalHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Sets every base property to load; there are no linked spans here to switch on.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
