/*
 * Generated base for a relationship load span, tracking load flags and dirty states for seven
 * scalar properties: labels, line colors and line styles, each in a forward and an opposite form,
 * plus a pending-deletion marker. Properties are created lazily, with this span as owner. The copy
 * constructor, Merge, LoadProperties, IsBaseDirty and LoadAllProperties each walk the same seven
 * properties, so a property added here must be added to all five to take part in copying, merging,
 * load checks and dirty checks.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ConfigurationItemRelationshipLoadSpanBase : LoadSpanBase
    {
        #region LoadSpanProperty Declarations

        /// <summary>
        /// Each field is null until read through its getter. This class holds no child spans, so
        /// copying and merging stay one level deep.
        /// </summary>
        private LoadSpanProperty label;
        private LoadSpanProperty oppositeLabel;
        private LoadSpanProperty lineColor;
        private LoadSpanProperty oppositeLineColor;
        private LoadSpanProperty lineStyle;
        private LoadSpanProperty oppositeLineStyle;
        private LoadSpanProperty pendingDeletion;
        #endregion

        #region Constructors

        /// <summary>
        /// Copy constructor: begins empty via this(false, null), then copies the span's own Load
        /// flag and each of the seven property Load flags. States are not copied here.
        /// </summary>
        protected ConfigurationItemRelationshipLoadSpanBase(ConfigurationItemRelationshipLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.Label.Load = loadSpan.Label.Load;
            this.OppositeLabel.Load = loadSpan.OppositeLabel.Load;
            this.LineColor.Load = loadSpan.LineColor.Load;
            this.OppositeLineColor.Load = loadSpan.OppositeLineColor.Load;
            this.LineStyle.Load = loadSpan.LineStyle.Load;
            this.OppositeLineStyle.Load = loadSpan.OppositeLineStyle.Load;
            this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
        }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        protected ConfigurationItemRelationshipLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #endregion

        #region Properties

        /// <summary>
        /// Lazy getter: the first read creates the property owned by this span, and every later
        /// read returns that same instance.
        /// </summary>
        public LoadSpanProperty Label
        {
            get
            {
                if (this.label == null)
                {
                    this.label = new LoadSpanProperty(this);
                }
                return this.label;
            }
        }

        public LoadSpanProperty OppositeLabel
        {
            get
            {
                if (this.oppositeLabel == null)
                {
                    this.oppositeLabel = new LoadSpanProperty(this);
                }
                return this.oppositeLabel;
            }
        }

        public LoadSpanProperty LineColor
        {
            get
            {
                if (this.lineColor == null)
                {
                    this.lineColor = new LoadSpanProperty(this);
                }
                return this.lineColor;
            }
        }

        public LoadSpanProperty OppositeLineColor
        {
            get
            {
                if (this.oppositeLineColor == null)
                {
                    this.oppositeLineColor = new LoadSpanProperty(this);
                }
                return this.oppositeLineColor;
            }
        }

        public LoadSpanProperty LineStyle
        {
            get
            {
                if (this.lineStyle == null)
                {
                    this.lineStyle = new LoadSpanProperty(this);
                }
                return this.lineStyle;
            }
        }

        public LoadSpanProperty OppositeLineStyle
        {
            get
            {
                if (this.oppositeLineStyle == null)
                {
                    this.oppositeLineStyle = new LoadSpanProperty(this);
                }
                return this.oppositeLineStyle;
            }
        }

        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (this.pendingDeletion == null)
                {
                    this.pendingDeletion = new LoadSpanProperty(this);
                }
                return this.pendingDeletion;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// True when any of the seven Load flags is set. It is virtual, and the derived span adds
        /// its Members child. Reading the getters can create properties that have not been accessed
        /// yet.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Label.Load
                       || this.OppositeLabel.Load
                       || this.LineColor.Load
                       || this.OppositeLineColor.Load
                       || this.LineStyle.Load
                       || this.OppositeLineStyle.Load
                       || this.PendingDeletion.Load;
            }
        }

        #endregion

        /// <summary>
        /// True if any of the seven properties has State Dirty. The derived IsDirty adds Members on
        /// top of this result.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.Label.State.Equals(LoadSpanState.Dirty) ||
                       this.OppositeLabel.State.Equals(LoadSpanState.Dirty) ||
                       this.LineColor.State.Equals(LoadSpanState.Dirty) ||
                       this.OppositeLineColor.State.Equals(LoadSpanState.Dirty) ||
                       this.LineStyle.State.Equals(LoadSpanState.Dirty) ||
                       this.OppositeLineStyle.State.Equals(LoadSpanState.Dirty) ||
                       this.PendingDeletion.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Load flags are OR'd so nothing already requested is lost: Label.Load true here with
        /// false in the source stays true. Once all flags are combined, each property receives the
        /// source's state through SetState.
        /// </summary>
        internal virtual void Merge(ConfigurationItemRelationshipLoadSpan loadSpan)
        {
            this.Label.Load = this.Label.Load || loadSpan.Label.Load;
            this.OppositeLabel.Load = this.OppositeLabel.Load || loadSpan.OppositeLabel.Load;
            this.LineColor.Load = this.LineColor.Load || loadSpan.LineColor.Load;
            this.OppositeLineColor.Load = this.OppositeLineColor.Load || loadSpan.OppositeLineColor.Load;
            this.LineStyle.Load = this.LineStyle.Load || loadSpan.LineStyle.Load;
            this.OppositeLineStyle.Load = this.OppositeLineStyle.Load || loadSpan.OppositeLineStyle.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;

            this.Label.SetState(loadSpan.Label.State);
            this.OppositeLabel.SetState(loadSpan.OppositeLabel.State);
            this.LineColor.SetState(loadSpan.LineColor.State);
            this.OppositeLineColor.SetState(loadSpan.OppositeLineColor.State);
            this.LineStyle.SetState(loadSpan.LineStyle.State);
            this.OppositeLineStyle.SetState(loadSpan.OppositeLineStyle.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
        }

        /// <summary>
        /// Requests all seven properties without calling base.LoadAllProperties. The derived
        /// override calls this method first and then adds Members.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Label.Load = true;
            this.OppositeLabel.Load = true;
            this.LineColor.Load = true;
            this.OppositeLineColor.Load = true;
            this.LineStyle.Load = true;
            this.OppositeLineStyle.Load = true;
            this.PendingDeletion.Load = true;
        }

    }
}
