/*
 * Load span for service contract correspondence history, a thin layer over its generated base.
 * Constructors, merging, dirty checks and load-all all go to the base unchanged. The two public
 * constructors chain into the internal one and pass no instantiating span.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractCorrespondenceHistoryLoadSpan.
    /// </summary>
    public class ServiceContractCorrespondenceHistoryLoadSpan : Generated.ServiceContractCorrespondenceHistoryLoadSpanBase
    {
        /// <summary>
        /// Nothing is marked for load and there is no instantiating span.
        /// </summary>
        public ServiceContractCorrespondenceHistoryLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractCorrespondenceHistoryLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// A parent span that builds this one as a child passes itself as instantiatingLoadSpan.
        /// </summary>
        internal ServiceContractCorrespondenceHistoryLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copies only what the generated base copies.
        /// </summary>
        internal ServiceContractCorrespondenceHistoryLoadSpan(
            ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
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
        /// Dirty exactly when the base says so; no children are checked.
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

        internal override void Merge(ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        /// <summary>
        /// Turns on every base property; there are no extra spans to set.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
