namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// This is a class that derives from the generated load span class.  If you 
    /// need to extend the functionality of the load span class, do it here.
    /// </summary>
    public class PurchaseNotificationLoadSpan
        : Generated.PurchaseNotificationLoadSpanBase
    {
        #region Private Members
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseNotificationLoadSpan"/> class.
        /// </summary>
        public PurchaseNotificationLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseNotificationLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseNotification properties will be loaded.</param>
        public PurchaseNotificationLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Parent spans pass themselves as the instantiating span; the public constructors pass
        /// null for a top-level span.
        /// </summary>
        internal PurchaseNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        internal PurchaseNotificationLoadSpan(PurchaseNotificationLoadSpan loadSpan)
            : base(loadSpan)
        {

        }

        #endregion

        #region Public Properties

        #endregion

        #region Public Methods

        /// <summary>
        /// No child spans are declared here, so only base properties decide whether anything loads.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// Reports the base dirty flag alone, matching the empty member list.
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

        internal override void Merge(PurchaseNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Switches on base properties; there are no linked spans to enable.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
        #endregion


    }
}
