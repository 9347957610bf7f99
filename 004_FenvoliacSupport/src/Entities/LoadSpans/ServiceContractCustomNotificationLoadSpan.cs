/*
 * Load span for service contract custom notifications that keeps no state beyond its generated
 * base. Every override defers to the base. Public construction always passes a null instantiating
 * span through the internal constructor.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractCustomNotificationLoadSpan.
    /// </summary>
    public class ServiceContractCustomNotificationLoadSpan : Generated.ServiceContractCustomNotificationLoadSpanBase
    {
        /// <summary>
        /// No properties requested and no instantiating span.
        /// </summary>
        public ServiceContractCustomNotificationLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractCustomNotificationLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Lets an owning span register itself as the instantiating span.
        /// </summary>
        internal ServiceContractCustomNotificationLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor delegating the whole copy to the base.
        /// </summary>
        internal ServiceContractCustomNotificationLoadSpan(
            ServiceContractCustomNotificationLoadSpan loadSpan)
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
        /// Takes the base's dirty flag as is, since there are no child spans to add.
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

        internal override void Merge(ServiceContractCustomNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Marks every base property for load.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
