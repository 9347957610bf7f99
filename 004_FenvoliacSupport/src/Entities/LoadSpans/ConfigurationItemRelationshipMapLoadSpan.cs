using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Concrete relationship map load span. Every override forwards unchanged to the generated
    /// base.
    /// </summary>
    public class ConfigurationItemRelationshipMapLoadSpan : ConfigurationItemRelationshipMapLoadSpanBase
    {
        #region Constructors

        /// <summary>
        /// Constructor to create a new load span with nothing loaded.
        /// </summary>
        public ConfigurationItemRelationshipMapLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        public ConfigurationItemRelationshipMapLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        internal ConfigurationItemRelationshipMapLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// All copying is done by the base copy constructor.
        /// </summary>
        internal ConfigurationItemRelationshipMapLoadSpan(ConfigurationItemRelationshipMapLoadSpan loadSpan) : base(loadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        #endregion

        /// <summary>
        /// Checks the three nested spans through the base's IsBaseDirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty;
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(ConfigurationItemRelationshipMapLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
