/*
 * Generated base for a notification load span: it records which notification fields (DateCreated,
 * Message, NotificationEvent) and which related entities (configuration item, initiating support
 * rep, previous status) to load, and tracks their dirty states. Scalar properties and child spans
 * are created lazily by their getters, with this span as owner. The copy constructor and Merge
 * carry flags and states over from another span, recursing into a related entity only when the
 * source requests it. LoadProperties and IsBaseDirty reduce those flags and states to single
 * answers for the derived class.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ConfigurationItemNotificationLoadSpanBase : LoadSpanBase
    {
        #region LoadSpanProperty Declarations

        /// <summary>
        /// Each field is null until first read through its getter. The copy constructor sets the
        /// three child-span fields directly, and only when the source requests them.
        /// </summary>
        private LoadSpanProperty dateCreated;
        private LoadSpanProperty message;
        private LoadSpanProperty notificationEvent;
        private ConfigurationItemLoadSpan configurationItem;
        private SupportRepresentativeLoadSpan initiatingSupportRep;
        private ConfigurationItemStatusLoadSpan previousStatus;
        #endregion

        #region Constructors

        /// <summary>
        /// Copy constructor: starts from an empty span via this(false, null), then copies the
        /// span's own Load flag and the three scalar Load flags. Each requested child is
        /// deep-copied through its own copy constructor, so the copy shares none of those child
        /// spans with the source.
        /// </summary>
        protected ConfigurationItemNotificationLoadSpanBase(ConfigurationItemNotificationLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.DateCreated.Load = loadSpan.DateCreated.Load;
            this.Message.Load = loadSpan.Message.Load;
            this.NotificationEvent.Load = loadSpan.NotificationEvent.Load;

            // An unrequested child stays null and is recreated empty on first access. Reading the
            // source's getter here can create an empty child on the source.
            if (loadSpan.ConfigurationItem.Load)
            {
                this.configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem);
            }

            if (loadSpan.InitiatingSupportRep.Load)
            {
                this.initiatingSupportRep = new SupportRepresentativeLoadSpan(loadSpan.InitiatingSupportRep);
            }

            if (loadSpan.PreviousStatus.Load)
            {
                this.previousStatus = new ConfigurationItemStatusLoadSpan(loadSpan.PreviousStatus);
            }
        }

        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        protected ConfigurationItemNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        #endregion

        #region Properties

        public LoadSpanProperty DateCreated
        {
            get
            {
                if (this.dateCreated == null)
                {
                    this.dateCreated = new LoadSpanProperty(this);
                }
                return this.dateCreated;
            }
        }

        public LoadSpanProperty Message
        {
            get
            {
                if (this.message == null)
                {
                    this.message = new LoadSpanProperty(this);
                }
                return this.message;
            }
        }

        public LoadSpanProperty NotificationEvent
        {
            get
            {
                if (this.notificationEvent == null)
                {
                    this.notificationEvent = new LoadSpanProperty(this);
                }
                return this.notificationEvent;
            }
        }

        /// <summary>
        /// Gets the ConfigurationItem.
        /// </summary>
        public ConfigurationItemLoadSpan ConfigurationItem
        {
            get
            {
                if (this.configurationItem == null)
                {
                    // Created empty (loadAllProperties false) and owned by this span.
                    // ConfigurationItemLoadSpan subscribes its own handlers when its derived
                    // properties are first read.
                    this.configurationItem = new ConfigurationItemLoadSpan(false, this);
                }
                return this.configurationItem;
            }
        }

        /// <summary>
        /// Gets the InitiatingSupportRep.
        /// </summary>
        public SupportRepresentativeLoadSpan InitiatingSupportRep
        {
            get
            {
                if (this.initiatingSupportRep == null)
                {
                    this.initiatingSupportRep = new SupportRepresentativeLoadSpan(false, this);
                }
                return this.initiatingSupportRep;
            }
        }

        /// <summary>
        /// Gets the PreviousStatus.
        /// </summary>
        public ConfigurationItemStatusLoadSpan PreviousStatus
        {
            get
            {
                if (this.previousStatus == null)
                {
                    this.previousStatus = new ConfigurationItemStatusLoadSpan(false, this);
                }
                return this.previousStatus;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// True if any scalar or child Load flag is set. It is virtual so that derived classes can
        /// add terms. Each term reads a lazy getter, so evaluating it can create members, and
        /// short-circuiting stops at the first true term.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.DateCreated.Load
                       || this.Message.Load
                       || this.NotificationEvent.Load
                       || this.ConfigurationItem.Load
                       || this.InitiatingSupportRep.Load
                       || this.PreviousStatus.Load;
            }
        }

        #endregion

        /// <summary>
        /// True if any listed member's State equals LoadSpanState.Dirty. The derived IsDirty
        /// property builds on this result.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.DateCreated.State.Equals(LoadSpanState.Dirty) ||
                       this.Message.State.Equals(LoadSpanState.Dirty) ||
                       this.NotificationEvent.State.Equals(LoadSpanState.Dirty) ||
                       this.ConfigurationItem.State.Equals(LoadSpanState.Dirty) ||
                       this.InitiatingSupportRep.State.Equals(LoadSpanState.Dirty) ||
                       this.PreviousStatus.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Scalar Load flags are OR'd, so a flag set on either side stays set: Message.Load false
        /// here and true in the source gives true, and true here with false in the source stays
        /// true. Children are merged recursively only when the source requests them, and afterwards
        /// every member takes the source's state through SetState. The parameter is the concrete
        /// derived type.
        /// </summary>
        internal virtual void Merge(ConfigurationItemNotificationLoadSpan loadSpan)
        {
            this.DateCreated.Load = this.DateCreated.Load || loadSpan.DateCreated.Load;
            this.Message.Load = this.Message.Load || loadSpan.Message.Load;
            this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
            if (loadSpan.ConfigurationItem.Load)
            {
                this.ConfigurationItem.Merge(loadSpan.ConfigurationItem);
            }
            if (loadSpan.InitiatingSupportRep.Load)
            {
                this.InitiatingSupportRep.Merge(loadSpan.InitiatingSupportRep);
            }
            if (loadSpan.PreviousStatus.Load)
            {
                this.PreviousStatus.Merge(loadSpan.PreviousStatus);
            }

            this.DateCreated.SetState(loadSpan.DateCreated.State);
            this.Message.SetState(loadSpan.Message.State);
            this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
            this.ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
            this.InitiatingSupportRep.SetState(loadSpan.InitiatingSupportRep.State);
            this.PreviousStatus.SetState(loadSpan.PreviousStatus.State);
        }

        /// <summary>
        /// Sets Load on the three scalar properties and the three children. This method does not
        /// touch the children's own properties.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.DateCreated.Load = true;
            this.Message.Load = true;
            this.NotificationEvent.Load = true;
            this.ConfigurationItem.Load = true;
            this.InitiatingSupportRep.Load = true;
            this.PreviousStatus.Load = true;
        }

    }
}
