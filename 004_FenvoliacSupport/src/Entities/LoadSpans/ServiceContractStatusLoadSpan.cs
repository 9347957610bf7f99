/*
 * Selects which properties of a service contract status to load. The class is a thin pass-through
 * over its generated base. Public construction ends in the internal constructor with no
 * instantiating span.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractStatusLoadSpan.
    /// </summary>
    public class ServiceContractStatusLoadSpan : Generated.ServiceContractStatusLoadSpanBase
    {
        /// <summary>
        /// Empty selection without an instantiating span.
        /// </summary>
        public ServiceContractStatusLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractStatusLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Used when an owning span builds this one and passes itself.
        /// </summary>
        internal ServiceContractStatusLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor delegating to the base.
        /// </summary>
        internal ServiceContractStatusLoadSpan(
            ServiceContractStatusLoadSpan loadSpan)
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
        /// Reports the base's dirty check unchanged.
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

        internal override void Merge(ServiceContractStatusLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Turns on every base property.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
