/*
 * Holds a configuration item work history record's date, text entry and two associated entities,
 * and tracks for each of them whether it is not loaded, loaded or dirty in one
 * ConfigurationItemWorkHistoryLoadSpan. Reading a member of a persisted instance outside a fill
 * calls ConfigurationItemWorkHistoryService.Fill while that member is still NotLoaded, so values
 * arrive on first read. Writing goes through VerifyIsEditable, then records Loaded during a fill,
 * or Dirty when the member was never loaded or gets a different value. Each associated entity is
 * linked to its own sub-span of this instance's span and made read-only, and SetReadOnly cascades
 * to whichever associations are set.
 */
using System; 

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Inherits from EntityBase.  Represents a ConfigurationItemWorkHistory.
    /// </summary> 
    /// <seealso cref="EntityBase" />
    public abstract class ConfigurationItemWorkHistoryBase : EntityBase
    {

        #region Enums

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an ConfigurationItemWorkHistory with default values.
        /// </summary>
        public ConfigurationItemWorkHistoryBase() : this(default(int))
        {
        }

        /// <summary>
        /// Initializes an ConfigurationItemWorkHistory by identifier.
        /// </summary>
        public ConfigurationItemWorkHistoryBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Initializes an ConfigurationItemWorkHistory by identifier and indicates whether to fully load.
        /// </summary>
        public ConfigurationItemWorkHistoryBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan configurationItemWorkHistoryLoadSpan)
            : base(identifier)
        {
            // A span passed in is wrapped in a new span object rather than stored by reference, so
            // this instance does not hold the caller's object. Null gives a new span built with
            // false, which is the path the parameterless and identifier-only constructors take.
            this.loadSpan = configurationItemWorkHistoryLoadSpan == null
                ? new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan(false)
                : new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan(configurationItemWorkHistoryLoadSpan);
        }
        
        #endregion

        #region Load Span

        /// <summary>
        /// Represents the member load states for this instance.
        /// </summary>
        public Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds a span with false if the field is ever null, so every caller of
                // LoadSpan, including the getters' conditions below, receives an object.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan(false);
                }
                return this.loadSpan;
            }
        }
        /// <summary>
        /// Besides the null guard above, only the constructor and SetLoadSpan assign this. Several
        /// getters read the field directly, but only after their condition has already gone through
        /// LoadSpan.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan loadSpan;
        #endregion

        #region Associations

        /// <summary>
        /// Association fields may be null. The public getters never return null, because they put a
        /// placeholder in place of a missing entity.
        /// </summary>
        protected SupportRepresentative owner;
        
        protected ConfigurationItem configurationItem;
        
        #endregion

        #region Getters and Setters

        /// <summary>
        /// Represents the createdDate.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.DateTime CreatedDate
        {
            get
            {
                // Lazy loading applies only to a persisted instance (not IsNew) that is not inside
                // a fill (not IsLoading) and whose CreatedDate is still NotLoaded. The IsLoading
                // test stops a getter that is read during a fill from starting another fill.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    // The lazy load is logged and Load is set only on the first such read. Later
                    // reads while the state is still NotLoaded skip the log but still call Fill.
                    if (!this.LoadSpan.CreatedDate.Load)
                    {
                        this.LogLazyLoad();
                        // The field is non-null here because the condition above read LoadSpan,
                        // which creates the span when it is missing.
                        this.loadSpan.CreatedDate.Load = true;
                    }
                    // Fill receives the whole instance, not just this member. The cast requires
                    // the runtime type to be ConfigurationItemWorkHistory, otherwise it throws
                    // InvalidCastException.
                    Fenvolia.cSupport.Services.ConfigurationItemWorkHistoryService.Fill((ConfigurationItemWorkHistory)this);
                }
                return this.createdDate;
            }
            set
            {
                // Throws before any state or field changes when the instance is not editable or is
                // read-only.
                this.VerifyIsEditable();
                System.DateTime asTypedValue = value;
                // Values written during a fill are recorded as Loaded whatever the old value was,
                // so populating from storage never marks the member Dirty.
                if (this.IsLoading)
                {
                    this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.createdDate != asTypedValue)
                {
                    // Outside a fill, the member becomes Dirty if it was never loaded, even for an
                    // equal value, or if the value differs. No branch moves a Dirty member back to
                    // Loaded. For example, changing date X to Y and then back to X leaves it
                    // Dirty.
                    this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.createdDate = asTypedValue;
            }
        }
        /// <summary>
        /// New instances report DateTime.MinValue until a setter or a fill writes a date.
        /// </summary>
        protected System.DateTime createdDate = System.DateTime.MinValue;

        /// <summary>
        /// Represents the entry.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.String Entry
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Entry.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Entry.Load = true;
                    }
                    Fenvolia.cSupport.Services.ConfigurationItemWorkHistoryService.Fill((ConfigurationItemWorkHistory)this);
                }
                return this.entry;
            }
            set
            {
                this.VerifyIsEditable();
                // Null is stored as an empty string, and other text is trimmed before the
                // comparison below. So on a loaded instance holding "note", setting "  note "
                // compares equal and leaves the state Loaded.
                System.String asTypedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading)
                {
                    this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.entry != asTypedValue)
                {
                    this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.entry = asTypedValue;
            }
        }
        /// <summary>
        /// Starts empty rather than null, matching the setter, which never stores null.
        /// </summary>
        protected System.String entry = string.Empty;

        #endregion

        #region Getters and Setters (Associations)

        /// <summary>
        /// Represents the SupportRepresentative for the Owner association.
        /// </summary>
        /// <seealso cref="SupportRepresentative" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual SupportRepresentative Owner
        {
            get
            {
                // Reading Owner can call Fill for the whole instance, not only for the owner.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Owner.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }
                    Fenvolia.cSupport.Services.ConfigurationItemWorkHistoryService.Fill((ConfigurationItemWorkHistory)this);
                }
                // When no owner is held, a new SupportRepresentative is cached and returned, so
                // this getter never returns null. Callers cannot detect an absent owner by testing
                // for null.
                if (this.owner == null)
                {
                    this.owner = new SupportRepresentative();
                    // Merge runs before SetLoadSpan, so state already in the placeholder's own
                    // span is merged into the Owner sub-span before the placeholder is switched
                    // over to that sub-span.
                    this.LoadSpan.Owner.Merge(owner.LoadSpan);
                    this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    // The placeholder is made read-only, so edits cannot be made through it. Only
                    // an assignment through the setter replaces it.
                    this.owner.SetReadOnly();
                }
                return this.owner;
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.owner != asTypedValue)
                {
                    this.LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.owner = asTypedValue;

                // Assigning null clears the field and skips linking. The next read then builds a
                // placeholder.
                if (this.owner != null)
                {
                    // Linking is skipped when the owner already holds this exact sub-span, for
                    // example when the same object is assigned twice, so a span is not merged into
                    // itself.
                    if (!object.ReferenceEquals(this.owner.LoadSpan, this.LoadSpan.Owner))
                    {
                        this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
                        this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    }
                    // Every assigned owner is made read-only, including one that was already
                    // linked.
                    this.owner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the ConfigurationItem for the ConfigurationItem association.
        /// </summary>
        /// <seealso cref="ConfigurationItem" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual ConfigurationItem ConfigurationItem
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.ConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.ConfigurationItem.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.ConfigurationItem.Load = true;
                    }
                    Fenvolia.cSupport.Services.ConfigurationItemWorkHistoryService.Fill((ConfigurationItemWorkHistory)this);
                }
                // Same placeholder rule as Owner: a missing configuration item is replaced by a
                // new, cached, read-only ConfigurationItem on the ConfigurationItem sub-span.
                if (this.configurationItem == null)
                {
                    this.configurationItem = new ConfigurationItem();
                    this.LoadSpan.ConfigurationItem.Merge(configurationItem.LoadSpan);
                    this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
                    this.configurationItem.SetReadOnly();
                }
                return this.configurationItem;
            }
            set
            {
                VerifyIsEditable();
                ConfigurationItem asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.ConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.ConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.configurationItem != asTypedValue)
                {
                    // The != test is the ConfigurationItem type's inequality. Unless that type
                    // overloads it, this compares references, so a different object holding equal
                    // data still marks the member Dirty.
                    this.LoadSpan.ConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.configurationItem = asTypedValue;

                if (this.configurationItem != null)
                {
                    // Merging is skipped when the assigned item already holds this sub-span, so a
                    // repeat assignment does not merge the span into itself.
                    if (!object.ReferenceEquals(this.configurationItem.LoadSpan, this.LoadSpan.ConfigurationItem))
                    {
                        this.LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
                        this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
                    }
                    this.configurationItem.SetReadOnly();
                }
            }
        }

        #endregion

        #region Link Load Span
		
        /// <summary>
        /// Brings the instance into a consistent state after the <see cref="LoadSpan"/> 
        /// has been modified externally (from <see cref="EntityBase.Fill()" />).
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemWorkHistoryLoadSpan loadSpan)
        {
            // Null is refused so the field keeps a span. The given span is stored by reference,
            // unlike the constructor, which builds a new span.
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        #endregion

        #region SetReadOnly

        /// <summary>
        /// Set the instance read-only indicating that a deep equality test can be bypassed as an optimization.
        /// </summary>
        internal override void SetReadOnly()
        {
            // The base is made read-only first, then each association that is held. Null fields
            // are skipped, so, unlike the getters, this creates no placeholders.
            base.SetReadOnly();

            if (owner != null)
            {
                owner.SetReadOnly();
            }

            if (configurationItem != null)
            {
                configurationItem.SetReadOnly();
            }
        }
        #endregion
    }
}
