/*
 * Load span for PurchaseCustomNotification that keeps no state of its own and defers every member
 * to Generated.PurchaseCustomNotificationLoadSpanBase, whether it is a constructor, the
 * LoadProperties and IsDirty getters, Merge or LoadAllProperties.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseCustomNotificationLoadSpan
        : Generated.PurchaseCustomNotificationLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNotificationLoadSpan"/> class.
        /// </summary>
        public PurchaseCustomNotificationLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNotificationLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseCustomNotification properties will be loaded.</param>
        public PurchaseCustomNotificationLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Reached from both public constructors with instantiatingLoadSpan null; the parameterless
        /// constructor also passes loadAllProperties false.
        /// </summary>
        internal PurchaseCustomNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; no fields are declared here, so copying is wholly the base's job.
        /// </summary>
        internal PurchaseCustomNotificationLoadSpan(PurchaseCustomNotificationLoadSpan loadSpan)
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
                // Base access reaches the generated class's IsBaseDirty, not the private property
                // of that name declared below.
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

        internal override void Merge(PurchaseCustomNotificationLoadSpan loadSpan)
        {
            // Merging is entirely done by the base; nothing else happens here.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
