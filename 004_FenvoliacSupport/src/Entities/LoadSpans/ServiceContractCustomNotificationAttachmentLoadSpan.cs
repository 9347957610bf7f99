/*
 * Selects which properties of a service contract custom notification attachment to load. All
 * behaviour is inherited from the generated base: the overrides here call straight through. The
 * public constructors reach the internal one with a null instantiating span, so a span built by
 * user code has no parent.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractCustomNotificationAttachmentLoadSpan.
    /// </summary>
    public class ServiceContractCustomNotificationAttachmentLoadSpan : Generated.ServiceContractCustomNotificationAttachmentLoadSpanBase
    {
        /// <summary>
        /// Empty selection with no instantiating span.
        /// </summary>
        public ServiceContractCustomNotificationAttachmentLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractCustomNotificationAttachmentLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Used when another span creates this one as its child and passes itself along.
        /// </summary>
        internal ServiceContractCustomNotificationAttachmentLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor; the base copies the property flags.
        /// </summary>
        internal ServiceContractCustomNotificationAttachmentLoadSpan(
            ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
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
        /// Same result as the base's dirty check; this type adds no state of its own.
        /// </summary>
        public bool IsDirty
        {
            get { return base.IsBaseDirty; }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Combines another span's base flags into this one.
        /// </summary>
        internal override void Merge(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
