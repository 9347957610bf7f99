/*
 * Load span for PurchaseCorrespondenceHistory that holds no state of its own: the constructors,
 * LoadProperties, IsDirty, Merge and LoadAllProperties each forward to
 * Generated.PurchaseCorrespondenceHistoryLoadSpanBase, so every rule about loading and merging
 * lives there.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseCorrespondenceHistoryLoadSpan
        : Generated.PurchaseCorrespondenceHistoryLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCorrespondenceHistoryLoadSpan"/> class.
        /// </summary>
        public PurchaseCorrespondenceHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCorrespondenceHistoryLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseCorrespondenceHistory properties will be loaded.</param>
        public PurchaseCorrespondenceHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Both public constructors end here with instantiatingLoadSpan null; the parameterless one
        /// also passes loadAllProperties false.
        /// </summary>
        internal PurchaseCorrespondenceHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; with no fields declared in this class, the base copy is the whole
        /// copy.
        /// </summary>
        internal PurchaseCorrespondenceHistoryLoadSpan(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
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
                // Base access reads the generated class's IsBaseDirty, not the private property of
                // the same name declared below.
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

        internal override void Merge(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            // Merging is left entirely to the base; nothing runs before or after it here.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
