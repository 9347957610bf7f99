/*
 * Tells which properties of a service contract configuration record to load. It adds nothing to
 * its generated base class and hands load flags, merging and dirty checks straight to it. Both
 * public constructors lead to the internal one with a null instantiating span.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractConfigurationLoadSpan.
    /// </summary>
    public class ServiceContractConfigurationLoadSpan : Generated.ServiceContractConfigurationLoadSpanBase
    {
        /// <summary>
        /// Starts with no properties marked for load and no instantiating span.
        /// </summary>
        public ServiceContractConfigurationLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractConfigurationLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Nested spans pass their owning span here, as ServiceContractLoadSpan does with this.
        /// </summary>
        internal ServiceContractConfigurationLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor; all copied state lives in the generated base.
        /// </summary>
        internal ServiceContractConfigurationLoadSpan(
            ServiceContractConfigurationLoadSpan loadSpan)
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
        /// Reports only the base's dirty check, because this class holds no child spans.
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
        /// Merges base properties only; there are no children to recurse into.
        /// </summary>
        internal override void Merge(ServiceContractConfigurationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
