using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Concrete notification load span. It adds nothing to the generated base, and each override
    /// forwards to it.
    /// </summary>
    public class ConfigurationItemNotificationLoadSpan : ConfigurationItemNotificationLoadSpanBase
    {
        #region Constructors

        /// <summary>
        /// Constructor to create a new load span with nothing loaded.
        /// </summary>
        public ConfigurationItemNotificationLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        public ConfigurationItemNotificationLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        internal ConfigurationItemNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// All copying is done by the base copy constructor.
        /// </summary>
        internal ConfigurationItemNotificationLoadSpan(ConfigurationItemNotificationLoadSpan loadSpan) : base(loadSpan)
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
        /// Reads the base's IsBaseDirty explicitly, so only the generated elements are checked.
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

        internal override void Merge(ConfigurationItemNotificationLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
    }
}
