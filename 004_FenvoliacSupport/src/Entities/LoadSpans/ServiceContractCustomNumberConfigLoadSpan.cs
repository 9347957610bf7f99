/*
 * Chooses which properties of a service contract custom number configuration to load. It is a
 * pass-through over the generated base, with no child spans or extra flags. The public
 * constructors pass a null instantiating span to the internal one.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractCustomNumberConfigLoadSpan.
    /// </summary>
    public class ServiceContractCustomNumberConfigLoadSpan : Generated.ServiceContractCustomNumberConfigLoadSpanBase
    {
        /// <summary>
        /// Nothing marked for load and no instantiating span.
        /// </summary>
        public ServiceContractCustomNumberConfigLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractCustomNumberConfigLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// An owning span passes itself here when it builds this span as a child.
        /// </summary>
        internal ServiceContractCustomNumberConfigLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// The generated base does all of the copying.
        /// </summary>
        internal ServiceContractCustomNumberConfigLoadSpan(
            ServiceContractCustomNumberConfigLoadSpan loadSpan)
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
        /// Returns the base's dirty check unchanged.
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
        /// Merges base flags only.
        /// </summary>
        internal override void Merge(ServiceContractCustomNumberConfigLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
