namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// This is a class that derives from the generated load span class.  If you 
    /// need to extend the functionality of the load span class, do it here.
    /// </summary>
    public class PurchaseProductLoadSpan
        : Generated.PurchaseProductLoadSpanBase
    {
        #region Private Members
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseProductLoadSpan"/> class.
        /// </summary>
        public PurchaseProductLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseProductLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseProduct properties will be loaded.</param>
        public PurchaseProductLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Created by PurchaseLoadSpan with itself as parent the first time PurchaseProducts is
        /// read.
        /// </summary>
        internal PurchaseProductLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Used by PurchaseLoadSpan's copy constructor when its PurchaseProducts child is set to
        /// load.
        /// </summary>
        internal PurchaseProductLoadSpan(PurchaseProductLoadSpan loadSpan)
            : base(loadSpan)
        {

        }

        #endregion

        #region Public Properties

        #endregion

        #region Public Methods

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// Only the base dirty flag counts; the converted aliases add no state of their own.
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

        internal override void Merge(PurchaseProductLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
        #endregion

        #region Virtual Element Properties
        /// <summary>
        /// Alias for Quantity. Required to support transformations.
        /// </summary>
        public LoadSpanProperty QuantityConverted
        {
            get
            {
                // Returns the same LoadSpanProperty object as Quantity, so setting Load on either
                // name affects both.
                return this.Quantity;
            }
        }

        /// <summary>
        /// Alias for QuantityReceived. Required to support transformations.
        /// </summary>
        public LoadSpanProperty QuantityReceivedConverted
        {
            get
            {
                // Same object as QuantityReceived; the two names share one load flag and state.
                return this.QuantityReceived;
            }
        }
        #endregion
    }
}
