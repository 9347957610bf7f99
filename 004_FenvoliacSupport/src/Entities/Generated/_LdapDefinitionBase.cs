/*
 * Holds the stored settings of an LDAP definition entity and loads them lazily through a
 * per-entity load span. The settings are a label, server, search root and filter, credentials,
 * several flags, an agent threshold and a last-sync time. Each property getter runs only for a
 * persisted entity that is not currently loading, and only when that property's span state is
 * None. It then flags the property in the span, calls LdapDefinitionService.Fill with the whole
 * entity, and returns the backing field. Each setter first verifies editability and normalizes
 * strings by turning null into empty and trimming. It then marks the property Loaded while the
 * entity is loading, or Dirty on a first write or a changed value. The span is built in the
 * constructor and can later be replaced by SetLoadSpan.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    #region LdapDefinitionBase class

    /// <summary>
    /// Represents the entity type <see cref="LdapDefinition"/>.
    /// </summary>
    public abstract class LdapDefinitionBase : EntityBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new <b>LdapDefinition</b> instance.
        /// </summary>
        public LdapDefinitionBase() : this(0) {}

        /// <summary>
        /// Creates a new <b>LdapDefinition</b> instance.
        /// </summary>
        public LdapDefinitionBase(int identifier) : this(identifier, null) {}

        #endregion

        #region Constructors (optional code infrastructure)

        /// <summary>
        /// Creates a new <b>LdapDefinition</b> instance.
        /// </summary>
        public LdapDefinitionBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan ldapDefinitionLoadSpan) : base(identifier)
        {
            // The span passed in is never stored as is: null yields a fresh span built with false,
            // and a non-null span is the source for a new LdapDefinitionLoadSpan, so the entity
            // holds its own span object rather than the caller's reference.
            if(ldapDefinitionLoadSpan == null)
            {
                // The parameterless and identifier-only constructors both chain here with null, so
                // they always receive this default span; the parameterless one also passes
                // identifier 0 to the base.
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan(false);
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan(ldapDefinitionLoadSpan);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the load span object for this instance.
        /// </summary>
        /// <remarks>
        /// Use the load span object to control what properties in 
        /// this object will be lazily loaded at runtime. Lazy 
        /// loading is deactivated once an entity instance enters 
        /// read only state.
        /// </remarks>
        public Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan LoadSpan
        {
            get
            {
                // Creates a default span on demand, so every accessor below can dereference
                // LoadSpan without its own null check.
                if(this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// Gets or sets the Label.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string Label
        {
            get
            {
                // Lazy loading happens only for an entity that is not new and not in the middle of
                // loading, and only while this property's state is None, meaning it was neither
                // loaded nor assigned. Once a load or a set moves the state to Loaded or Dirty,
                // the getter just returns the field. Testing IsLoading first means a read during
                // loading returns the field as it stands instead of calling Fill again.
                if(IsLoading == false && IsNew == false && LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    // The flag is read through the LoadSpan property, which guarantees a non-null
                    // span before the private field is used directly on the next lines.
                    if(LoadSpan.Label.Load == false)
                    {
                        // The lazy load is logged only when the property was not already flagged
                        // for loading, so a property requested up front in the span is fetched
                        // without a log entry.
                        LogLazyLoad();
                        // The property is flagged before Fill is called; using the field directly
                        // is fine here because the LoadSpan getter above has already made it
                        // non-null.
                        this.loadSpan.Label.Load = true;
                    }
                    // The cast requires the runtime object to be an LdapDefinition; any other
                    // subclass throws InvalidCastException at this point. Whatever Fill writes
                    // into the field is what the next line returns.
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // For a new entity, or once Label has been loaded or set, this is just the stored
                // value, string.Empty until something is assigned.
                return this.label;
            }
            set
            {
                // Editability is checked before anything else, so if this throws, neither the
                // value nor the span state changes.
                base.VerifyIsEditable();
                // Null becomes string.Empty and any other input is trimmed, so this setter never
                // stores null; for example "  Main " is stored as "Main".
                string trimmedValue = value == null ? string.Empty : value.Trim();
                // While loading, the value is coming in through the load path, so the state
                // becomes Loaded rather than Dirty.
                if(IsLoading)
                {
                    LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.label != trimmedValue)
                {
                    // Dirty is set on the first write to a property still in state None, or when
                    // the trimmed value differs. Re-setting " Main " over a loaded "Main" trims to
                    // an equal string and leaves the state Loaded.
                    LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                // After any successful set the state is no longer None, because every path either
                // sets it or found it already set. Later reads of Label therefore skip Fill and
                // return this value.
                this.label = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the SearchRoot.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string SearchRoot
        {
            get
            {
                // The gate reads only the SearchRoot entry of the span, so Label's state has no
                // bearing on whether this getter calls Fill.
                if(IsLoading == false && IsNew == false && LoadSpan.SearchRoot.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.SearchRoot.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.SearchRoot.Load = true;
                    }
                    // Fill is handed the whole entity, not a property name; the span's Load flag
                    // is the only property-specific input this getter supplies.
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.searchRoot;
            }
            set
            {
                base.VerifyIsEditable();
                // A value made only of spaces trims to string.Empty, exactly like null.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.SearchRoot.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.SearchRoot.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.searchRoot != trimmedValue)
                {
                    LoadSpan.SearchRoot.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.searchRoot = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the SearchFilter.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string SearchFilter
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.SearchFilter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.SearchFilter.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.SearchFilter.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.searchFilter;
            }
            set
            {
                base.VerifyIsEditable();
                // The filter text is only trimmed here; its syntax is not checked by this setter.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.SearchFilter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.SearchFilter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.searchFilter != trimmedValue)
                {
                    LoadSpan.SearchFilter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.searchFilter = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the Server.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string Server
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.Server.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.Server.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Server.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // Returns the field without any change; for a new entity this is the string.Empty
                // initializer.
                return this.server;
            }
            set
            {
                base.VerifyIsEditable();
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.Server.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Server.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.server != trimmedValue)
                {
                    // String != is an ordinal, case-sensitive comparison, so changing only the
                    // letter case of Server marks it Dirty.
                    LoadSpan.Server.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.server = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string User
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.User.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.User.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.User.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.user;
            }
            set
            {
                base.VerifyIsEditable();
                // Same normalization as the other strings: null and whitespace-only input both
                // become string.Empty.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.User.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.User.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.user != trimmedValue)
                {
                    LoadSpan.User.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.user = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string Password
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.Password.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Password.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // Returned exactly as stored in the field; this getter applies no transformation.
                return this.password;
            }
            set
            {
                base.VerifyIsEditable();
                // The password is trimmed like every other string property, so leading or trailing
                // spaces in the supplied text are not kept.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.password != trimmedValue)
                {
                    LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.password = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the EudEnabled.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool EudEnabled
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.EudEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.EudEnabled.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.EudEnabled.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.eudEnabled;
            }
            set
            {
                base.VerifyIsEditable();
                // Value-type setters do no normalizing; trimmedValue is simply the input copied as
                // is.
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.EudEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.EudEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.eudEnabled != trimmedValue)
                {
                    // Setting false on an EudEnabled still in state None marks it Dirty, because
                    // state None alone triggers Dirty even when the value equals the false
                    // initializer.
                    LoadSpan.EudEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.eudEnabled = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the Active.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool Active
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.Active.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.Active.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Active.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // For a new entity this returns the false initializer without ever calling Fill.
                return this.active;
            }
            set
            {
                base.VerifyIsEditable();
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.Active.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Active.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.active != trimmedValue)
                {
                    LoadSpan.Active.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.active = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the AgentThreshold.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual int AgentThreshold
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.AgentThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.AgentThreshold.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.AgentThreshold.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.agentThreshold;
            }
            set
            {
                base.VerifyIsEditable();
                // Any int is accepted, including zero and negative values; no range check is
                // applied.
                int trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.AgentThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.AgentThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.agentThreshold != trimmedValue)
                {
                    LoadSpan.AgentThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.agentThreshold = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the DateTimeLastSync.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual System.DateTime DateTimeLastSync
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.DateTimeLastSync.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.DateTimeLastSync.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.DateTimeLastSync.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // A new entity reports DateTime.MinValue here until a value is set.
                return this.dateTimeLastSync;
            }
            set
            {
                base.VerifyIsEditable();
                System.DateTime trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.DateTimeLastSync.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.DateTimeLastSync.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.dateTimeLastSync != trimmedValue)
                {
                    // DateTime != compares ticks only, so setting the same instant with a
                    // different DateTimeKind counts as unchanged and does not by itself mark the
                    // property Dirty.
                    LoadSpan.DateTimeLastSync.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.dateTimeLastSync = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the OverrideSchedule.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool OverrideSchedule
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.OverrideSchedule.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.OverrideSchedule.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.overrideSchedule;
            }
            set
            {
                base.VerifyIsEditable();
                // The value is stored as given and only affects the span state; this class applies
                // no other logic to the schedule flag.
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.overrideSchedule != trimmedValue)
                {
                    LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.overrideSchedule = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the PendingDeletion.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool PendingDeletion
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.PendingDeletion.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.PendingDeletion.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.pendingDeletion;
            }
            set
            {
                base.VerifyIsEditable();
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.pendingDeletion != trimmedValue)
                {
                    LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                // Setting this flag only stores it and updates the span; nothing in this class
                // removes or hides the entity.
                this.pendingDeletion = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the MappedColumns.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string MappedColumns
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.MappedColumns.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.MappedColumns.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.MappedColumns.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.mappedColumns;
            }
            set
            {
                base.VerifyIsEditable();
                // The whole string is trimmed as one value; its inner content is not parsed here.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.MappedColumns.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.MappedColumns.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.mappedColumns != trimmedValue)
                {
                    LoadSpan.MappedColumns.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.mappedColumns = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the UseSsl.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool UseSsl
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.UseSsl.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.UseSsl.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.UseSsl.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                return this.useSsl;
            }
            set
            {
                base.VerifyIsEditable();
                // The value is stored unchanged; the span marks UseSsl Dirty on the first write or
                // when the value flips.
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.UseSsl.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.UseSsl.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.useSsl != trimmedValue)
                {
                    LoadSpan.UseSsl.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.useSsl = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the SynchronizationRunning.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool SynchronizationRunning
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.SynchronizationRunning.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.SynchronizationRunning.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.SynchronizationRunning.Load = true;
                    }
                    Fenvolia.cSupport.Services.LdapDefinitionService.Fill((Fenvolia.cSupport.Entities.LdapDefinition)this);
                }
                // As with the other properties, the field is returned after any Fill; for a new
                // entity it is the false initializer.
                return this.synchronizationRunning;
            }
            set
            {
                base.VerifyIsEditable();
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.SynchronizationRunning.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.SynchronizationRunning.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.synchronizationRunning != trimmedValue)
                {
                    LoadSpan.SynchronizationRunning.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                // Assigned last, after the state update, so a throw from VerifyIsEditable leaves
                // the previous value in place.
                this.synchronizationRunning = trimmedValue;
            }
        }

        #endregion

        #region SetLoadSpan method (optional code infrastructure)

        /// <summary>
        /// Stores the given span object itself, without copying, so the caller and this entity
        /// share one span object from then on. Null is rejected with ArgumentNullException, so the
        /// field cannot become null through this path.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan loadSpan)
        {
            if(loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        #endregion

        #region SetReadOnly method

        /// <summary>
        /// Adds nothing to the base behavior, since this entity holds no nested entity references
        /// that would need their own read-only state set.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region Class members (optional code infrastructure)

        /// <summary>
        /// Backing fields start at type defaults or string.Empty, and these are what the getters
        /// return for a new entity; the string setters keep the string fields non-null.
        /// </summary>
        protected bool eudEnabled = false;
        protected bool active = false;
        protected int agentThreshold = 0;
        protected System.DateTime dateTimeLastSync = System.DateTime.MinValue;
        protected bool overrideSchedule = false;
        protected bool pendingDeletion = false;
        protected string label = string.Empty;
        protected string mappedColumns = string.Empty;
        protected string searchRoot = string.Empty;
        protected string searchFilter = string.Empty;
        protected string server = string.Empty;
        protected bool useSsl = false;
        protected string user = string.Empty;
        protected string password = string.Empty;
        protected bool synchronizationRunning = false;
        /// <summary>
        /// Private, and written only by the constructor, SetLoadSpan and the LoadSpan getter;
        /// subclasses reach it through the LoadSpan property.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.LdapDefinitionLoadSpan loadSpan;

        #endregion
    }

    #endregion
}
