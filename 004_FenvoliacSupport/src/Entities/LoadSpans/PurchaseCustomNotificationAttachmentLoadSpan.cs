/*
 * Load span for PurchaseCustomNotificationAttachment that adds no fields or logic over
 * Generated.PurchaseCustomNotificationAttachmentLoadSpanBase: each constructor chains into it, and
 * LoadProperties, IsDirty, Merge and LoadAllProperties return or call the base member unchanged.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseCustomNotificationAttachmentLoadSpan
        : Generated.PurchaseCustomNotificationAttachmentLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNotificationAttachmentLoadSpan"/> class.
        /// </summary>
        public PurchaseCustomNotificationAttachmentLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNotificationAttachmentLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseCustomNotificationAttachment properties will be loaded.</param>
        public PurchaseCustomNotificationAttachmentLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// The two public constructors reach this one with instantiatingLoadSpan null, and the
        /// parameterless one with loadAllProperties false as well.
        /// </summary>
        internal PurchaseCustomNotificationAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; as this class declares no fields, the base copy is all that is copied.
        /// </summary>
        internal PurchaseCustomNotificationAttachmentLoadSpan(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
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
                // Reads the generated base's IsBaseDirty through base access; the private
                // IsBaseDirty declared below is a different member and is not what this returns.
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

        internal override void Merge(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // Only the base merge runs; this class adds nothing to merge.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
