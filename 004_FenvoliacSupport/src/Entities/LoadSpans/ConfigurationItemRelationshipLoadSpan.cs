using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Relationship load span that adds the nested Members span to the generated flags.
    /// </summary>
    public class ConfigurationItemRelationshipLoadSpan : ConfigurationItemRelationshipLoadSpanBase
    {
        #region private members

        private ConfigurationItemTypeLoadSpan members;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to create a new load span with nothing loaded.
        /// </summary>
        public ConfigurationItemRelationshipLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        public ConfigurationItemRelationshipLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        internal ConfigurationItemRelationshipLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Members is copied only when the source requests it; otherwise it stays null until first
        /// read.
        /// </summary>
        internal ConfigurationItemRelationshipLoadSpan(ConfigurationItemRelationshipLoadSpan loadSpan) : base(loadSpan)
        {
            if (loadSpan.Members.Load)
            {
                this.members = new ConfigurationItemTypeLoadSpan(loadSpan.Members);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Members.
        /// </summary>
        public ConfigurationItemTypeLoadSpan Members
        {
            get
            {
                if (this.members == null)
                {
                    this.members = new ConfigurationItemTypeLoadSpan(false, this);
                }
                return this.members;
            }
        }

        #endregion

        #region Internal Methods

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties
                       || this.Members.Load;
            }
        }

        #endregion

        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty ||
                       this.Members.State.Equals(LoadSpanState.Dirty);
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Members is merged only when the argument requests it. It is then given the argument's
        /// state whether or not a merge took place.
        /// </summary>
        internal override void Merge(ConfigurationItemRelationshipLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            if (loadSpan.Members.Load)
            {
                this.Members.Merge(loadSpan.Members);
            }

            this.Members.SetState(loadSpan.Members.State);
        }

        /// <summary>
        /// Sets the base flags first, then Members.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.Members.Load = true;
        }

    }
}
