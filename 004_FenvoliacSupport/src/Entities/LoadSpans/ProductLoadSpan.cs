namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Load descriptor for products. All behavior is inherited from the generated base.
    /// </summary>
    public class ProductLoadSpan
        : Generated.ProductLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLoadSpan"/> class.
        /// </summary>
        public ProductLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all Product properties will be loaded.</param>
        public ProductLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Called by a parent span that owns this one; the public constructors pass null here.
        /// </summary>
        internal ProductLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal ProductLoadSpan(ProductLoadSpan loadSpan)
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
        /// Mirrors the base dirty flag, as no child spans are added here.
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

        internal override void Merge(ProductLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
