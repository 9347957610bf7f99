/*
 * Load span for service contract notifications that adds no state to its generated base. Every
 * override passes straight through. The public constructors give the internal one a null
 * instantiating span.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractNotificationLoadSpan.
    /// </summary>
    public class ServiceContractNotificationLoadSpan : Generated.ServiceContractNotificationLoadSpanBase
    {
        /// <summary>
        /// Nothing requested and no instantiating span.
        /// </summary>
        public ServiceContractNotificationLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractNotificationLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// An owning span passes itself when it builds this one as a child.
        /// </summary>
        internal ServiceContractNotificationLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// The copy is made entirely by the base.
        /// </summary>
        internal ServiceContractNotificationLoadSpan(
            ServiceContractNotificationLoadSpan loadSpan)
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
        /// Uses only the base's dirty check; there are no children here.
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
        /// Merges the base flags of another span.
        /// </summary>
        internal override void Merge(ServiceContractNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
