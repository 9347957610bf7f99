using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Change-settings entity that adds a custom-number flag to the generated base.
    /// </summary>
    public class ChangeConfiguration : ChangeConfigurationBase
    {
        /// <summary>
        /// Only code in this assembly can set this, since the public property has no setter. It is
        /// not tracked in the load span, so reading it never triggers a fill and it stays false
        /// unless set directly.
        /// </summary>
        internal bool customNumberEnabled = false;

        /// <summary>
        /// Instantiates a new instance of the ChangeConfiguration class.
        /// </summary>
        public ChangeConfiguration()
            : base(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeConfiguration class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeConfiguration(int identifier)
            : base(identifier, new ChangeConfigurationLoadSpan(false))
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeConfiguration class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeConfigurationLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeConfiguration(int identifier, ChangeConfigurationLoadSpan changeConfigurationLoadSpan)
            : base(identifier, changeConfigurationLoadSpan)
        {
        }

        /// <summary>
        /// Adds nothing to the base behaviour and has no child entities to cascade to.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        public bool CustomNumberEnabled
        {
            get { return this.customNumberEnabled; }
        }
    }
}
