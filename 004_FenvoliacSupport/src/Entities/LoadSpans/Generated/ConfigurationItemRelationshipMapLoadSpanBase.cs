/*
 * Generated base for a load span over a relationship map entry: it links one relationship span
 * with a parent and a child configuration item span and has no scalar properties of its own. Each
 * child span is created lazily, with this span as owner. The cycle between
 * ConfigurationItemLoadSpan.Relationships and the parent and child spans here is followed by
 * copying and merging only where the source has Load set. The getters create each next level only
 * when it is read.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ConfigurationItemRelationshipMapLoadSpanBase : LoadSpanBase
    {
        #region LoadSpanProperty Declarations

        /// <summary>
        /// Each field is null until read or copied. The parent and the child use the same span type
        /// but are configured independently.
        /// </summary>
        private ConfigurationItemRelationshipLoadSpan relationship;
        private ConfigurationItemLoadSpan parentConfigurationItem;
        private ConfigurationItemLoadSpan childConfigurationItem;
        #endregion

        #region Constructors

        /// <summary>
        /// Copy constructor: starts empty, copies the span's own Load flag, and deep-copies only
        /// the requested children, so no unrequested branch of the source is walked.
        /// </summary>
        protected ConfigurationItemRelationshipMapLoadSpanBase(ConfigurationItemRelationshipMapLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;

            if (loadSpan.Relationship.Load)
            {
                this.relationship = new ConfigurationItemRelationshipLoadSpan(loadSpan.Relationship);
            }

            if (loadSpan.ParentConfigurationItem.Load)
            {
                this.parentConfigurationItem = new ConfigurationItemLoadSpan(loadSpan.ParentConfigurationItem);
            }

            if (loadSpan.ChildConfigurationItem.Load)
            {
                this.childConfigurationItem = new ConfigurationItemLoadSpan(loadSpan.ChildConfigurationItem);
            }
        }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        protected ConfigurationItemRelationshipMapLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Relationship.
        /// </summary>
        public ConfigurationItemRelationshipLoadSpan Relationship
        {
            get
            {
                if (this.relationship == null)
                {
                    this.relationship = new ConfigurationItemRelationshipLoadSpan(false, this);
                }
                return this.relationship;
            }
        }

        /// <summary>
        /// Gets the ParentConfigurationItem.
        /// </summary>
        public ConfigurationItemLoadSpan ParentConfigurationItem
        {
            get
            {
                if (this.parentConfigurationItem == null)
                {
                    // Created empty. A ConfigurationItemLoadSpan made here can in turn create its
                    // own Relationships map span when read, so walking the graph through getters
                    // builds it one level at a time.
                    this.parentConfigurationItem = new ConfigurationItemLoadSpan(false, this);
                }
                return this.parentConfigurationItem;
            }
        }

        /// <summary>
        /// Gets the ChildConfigurationItem.
        /// </summary>
        public ConfigurationItemLoadSpan ChildConfigurationItem
        {
            get
            {
                if (this.childConfigurationItem == null)
                {
                    this.childConfigurationItem = new ConfigurationItemLoadSpan(false, this);
                }
                return this.childConfigurationItem;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// True when any of the three child spans has Load set. Reading them creates any that are
        /// missing.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Relationship.Load
                       || this.ParentConfigurationItem.Load
                       || this.ChildConfigurationItem.Load;
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                return this.Relationship.State.Equals(LoadSpanState.Dirty) ||
                       this.ParentConfigurationItem.State.Equals(LoadSpanState.Dirty) ||
                       this.ChildConfigurationItem.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Recurses into each child the source requests, then gives every child the source's state
        /// through SetState, including children skipped above. Example: a source with only
        /// ParentConfigurationItem.Load set is merged into ParentConfigurationItem alone, yet all
        /// three children still receive the source's states.
        /// </summary>
        internal virtual void Merge(ConfigurationItemRelationshipMapLoadSpan loadSpan)
        {
            if (loadSpan.Relationship.Load)
            {
                this.Relationship.Merge(loadSpan.Relationship);
            }
            if (loadSpan.ParentConfigurationItem.Load)
            {
                this.ParentConfigurationItem.Merge(loadSpan.ParentConfigurationItem);
            }
            if (loadSpan.ChildConfigurationItem.Load)
            {
                this.ChildConfigurationItem.Merge(loadSpan.ChildConfigurationItem);
            }

            this.Relationship.SetState(loadSpan.Relationship.State);
            this.ParentConfigurationItem.SetState(loadSpan.ParentConfigurationItem.State);
            this.ChildConfigurationItem.SetState(loadSpan.ChildConfigurationItem.State);
        }

        /// <summary>
        /// Sets only the three children's Load flags. This method does not call the children's own
        /// LoadAllProperties.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Relationship.Load = true;
            this.ParentConfigurationItem.Load = true;
            this.ChildConfigurationItem.Load = true;
        }

    }
}
