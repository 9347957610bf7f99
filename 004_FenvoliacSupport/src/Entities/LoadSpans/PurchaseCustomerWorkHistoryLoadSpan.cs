/*
 * Load span for PurchaseCustomerWorkHistory that declares no state and forwards each constructor,
 * the LoadProperties and IsDirty getters, Merge and LoadAllProperties straight to
 * Generated.PurchaseCustomerWorkHistoryLoadSpanBase.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseCustomerWorkHistoryLoadSpan
        : Generated.PurchaseCustomerWorkHistoryLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomerWorkHistoryLoadSpan"/> class.
        /// </summary>
        public PurchaseCustomerWorkHistoryLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomerWorkHistoryLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseCustomerWorkHistory properties will be loaded.</param>
        public PurchaseCustomerWorkHistoryLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// The public constructors funnel here with instantiatingLoadSpan null; the parameterless
        /// one also passes loadAllProperties false.
        /// </summary>
        internal PurchaseCustomerWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; no fields exist in this class, so the base copy covers everything.
        /// </summary>
        internal PurchaseCustomerWorkHistoryLoadSpan(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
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
                // Base access reads the generated class's IsBaseDirty, not the private property
                // with the same name declared below.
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

        internal override void Merge(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
        {
            // Merging is left wholly to the base; nothing here runs before or after it.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
