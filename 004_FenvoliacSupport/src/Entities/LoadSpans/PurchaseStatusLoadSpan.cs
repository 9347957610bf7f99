namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for purchase statuses; the generated base supplies all behavior.
    /// </summary>
    public class PurchaseStatusLoadSpan
        : Generated.PurchaseStatusLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseStatusLoadSpan"/> class.
        /// </summary>
        public PurchaseStatusLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseStatusLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseStatus properties will be loaded.</param>
        public PurchaseStatusLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// The parent span is passed in when this is created as a child; null otherwise.
        /// </summary>
        internal PurchaseStatusLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal PurchaseStatusLoadSpan(PurchaseStatusLoadSpan loadSpan)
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
        /// Follows the base dirty flag, as nothing is tracked here.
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

        internal override void Merge(PurchaseStatusLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
