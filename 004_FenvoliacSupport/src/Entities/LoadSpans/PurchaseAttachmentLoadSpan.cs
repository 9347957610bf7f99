namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for purchase attachments. A purchase span creates one as its Attachments
    /// child, and copies or merges it only when that child is set to load.
    /// </summary>
    public class PurchaseAttachmentLoadSpan
        : Generated.PurchaseAttachmentLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseAttachmentLoadSpan"/> class.
        /// </summary>
        public PurchaseAttachmentLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseAttachmentLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseAttachment properties will be loaded.</param>
        public PurchaseAttachmentLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        internal PurchaseAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Used by the purchase span's copy constructor; what gets copied is decided by the base.
        /// </summary>
        internal PurchaseAttachmentLoadSpan(PurchaseAttachmentLoadSpan loadSpan)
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

        internal override void Merge(PurchaseAttachmentLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
