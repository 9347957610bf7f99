/*
 * Load span for PurchaseCustomNumberConfig with no fields of its own: its constructors chain into
 * Generated.PurchaseCustomNumberConfigLoadSpanBase, and LoadProperties, IsDirty, Merge and
 * LoadAllProperties return or call the base member without change.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseCustomNumberConfigLoadSpan
        : Generated.PurchaseCustomNumberConfigLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNumberConfigLoadSpan"/> class.
        /// </summary>
        public PurchaseCustomNumberConfigLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNumberConfigLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseCustomNumberConfig properties will be loaded.</param>
        public PurchaseCustomNumberConfigLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Both public constructors arrive here with instantiatingLoadSpan null; the parameterless
        /// one also supplies loadAllProperties false.
        /// </summary>
        internal PurchaseCustomNumberConfigLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; since this class declares no fields, the base copy is the complete
        /// copy.
        /// </summary>
        internal PurchaseCustomNumberConfigLoadSpan(PurchaseCustomNumberConfigLoadSpan loadSpan)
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
                // Reads the generated base's IsBaseDirty via base access; the private IsBaseDirty
                // below is a separate member and is not consulted.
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

        internal override void Merge(PurchaseCustomNumberConfigLoadSpan loadSpan)
        {
            // The base merge is the whole merge; this class adds no step.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
