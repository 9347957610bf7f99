/*
 * Holds the settings of an asset import definition that reads from a database through a connection
 * string and SQL query. These cover column names for asset name, type and owner, default owner and
 * type, schedule and sync state, and they load lazily on first read. Each property pairs a backing
 * field with a slot in the load span. A getter on a stored entity that is not loading and whose
 * slot is still None marks the slot, calls AssetRDBIntegrationDefinitionService.Fill on the whole
 * entity, then returns the field. Each setter calls VerifyIsEditable, then marks its slot Loaded
 * during a load or Dirty on a change. The two entity references share span slots with the
 * referenced objects and are made read-only with this entity.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Abstract; every getter casts this to AssetRDBIntegrationDefinition when calling Fill, so an
    /// instance of any other subclass would throw InvalidCastException on its first lazy read.
    /// </summary>
    public abstract class AssetRDBIntegrationDefinitionBase : EntityBase
    {
        protected bool windowsAuthentication;
        protected bool mapAssetType;
        protected bool mapAssetOwner;
        protected bool createOwner;
        protected bool active;
        /// <summary>
        /// Plain int with no range check in its setter; starts at 0.
        /// </summary>
        protected int agentThreshold;
        protected bool overrideSchedule;
        protected bool pendingDeletion;
        /// <summary>
        /// Null until assigned or first read; the DefaultOwner getter replaces a null here with a
        /// blank read-only Customer.
        /// </summary>
        protected Customer defaultOwner;
        protected AssetType defaultAssetType;
        /// <summary>
        /// Per-property load state for this entity: set by the constructor, replaced wholesale by
        /// SetLoadSpan, and normally read through the LoadSpan property, which rebuilds it if it is
        /// null.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan loadSpan;

        #region Constructors
        /// <summary>
        /// Chains to this(0) and then to the span constructor with null, so a default instance has
        /// identifier 0 and a fresh span built with false.
        /// </summary>
        public AssetRDBIntegrationDefinitionBase()
            : this(0)
        {
        }

        /// <summary>
        /// Passing null for the span makes the main constructor build a new span with false.
        /// </summary>
        public AssetRDBIntegrationDefinitionBase(int identifier)
            : this(identifier, null)
        {
        }
        #endregion

        /// <summary>
        /// String fields start empty rather than null, so a string property read before any load or
        /// assignment gives an empty string.
        /// </summary>
        protected string label = string.Empty;
        protected string connectionString = string.Empty;
        protected string sQLQuery = string.Empty;
        protected string user = string.Empty;
        protected string password = string.Empty;
        protected string assetNameColumn = string.Empty;
        protected string assetTypeColumn = string.Empty;
        protected string ownerFirstNameColumn = string.Empty;
        protected string ownerLastNameColumn = string.Empty;
        protected string ownerEmailColumn = string.Empty;
        protected string mappedColumns = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue until a value is loaded or set.
        /// </summary>
        protected System.DateTime dateTimeLastSync = System.DateTime.MinValue;
        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        protected AssetImportSynchronizationFields syncFields = 0;

        #region LoadSpan Handling
        /// <summary>
        /// Passes the identifier to EntityBase and does not keep the caller's span object: null
        /// gives a new span built with false, and otherwise a new span is constructed from the
        /// given one, so this entity's span is a different object from the argument.
        /// </summary>
        public AssetRDBIntegrationDefinitionBase(int identifier, Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan assetRDBIntegrationDefinitionLoadSpan)
            : base(identifier)
        {
            if (assetRDBIntegrationDefinitionLoadSpan == null)
                this.loadSpan = new Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan(false);
            else
                this.loadSpan = new Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan(assetRDBIntegrationDefinitionLoadSpan);
        }

        /// <summary>
        /// Rebuilds a default span when the field is null, so the getters and setters below can
        /// always dereference it.
        /// </summary>
        public Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                    loadSpan = new Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan(false);
                return loadSpan;
            }
        }
        #endregion

        #region Properties
        public virtual string Label
        {
            get
            {
                // Lazy loading runs only when no load is in progress, the entity is not new, and
                // this slot is still None; a new entity, or a slot already Loaded or Dirty,
                // returns the field as it is without calling Fill.
                if (!IsLoading && !IsNew && LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    // The Load flag guards LogLazyLoad, so this slot logs only the first time
                    // while the flag stays set, even if Fill is called again on later reads
                    // because the state is still None.
                    if (!LoadSpan.Label.Load)
                    {
                        LogLazyLoad();
                        // Writes through the loadSpan field directly; this works because the
                        // LoadSpan read in the condition above has already rebuilt a null field.
                        loadSpan.Label.Load = true;
                    }
                    // Fill is given the whole entity rather than this one property, with this
                    // slot's Load flag already set; if Fill leaves the slot at None, the next read
                    // calls Fill again.
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                // Returns the field whether or not Fill changed it; for a new entity this is the
                // initial empty string or the last value set.
                return label;
            }
            set
            {
                // Called first, before the slot state or the field is touched, and called even
                // while IsLoading is true.
                VerifyIsEditable();
                // Null becomes empty and surrounding whitespace is trimmed, e.g. "  Main  " is
                // stored as "Main"; the comparison below uses the trimmed value.
                string newValue = value == null ? string.Empty : value.Trim();
                // During a load the slot becomes Loaded whatever the value, so values written
                // while IsLoading is true are not counted as edits.
                if (IsLoading)
                    LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    // Outside a load the slot becomes Dirty if it was never loaded or the trimmed
                    // value differs; e.g. in state Loaded with "Main", setting " Main " stays
                    // Loaded, while any write in state None becomes Dirty even when the value is
                    // equal.
                    if (LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.label != newValue)
                        LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                // The field is assigned in every branch, including when the slot was not marked
                // Dirty.
                label = newValue;
            }
        }

        /// <summary>
        /// Same lazy-load and dirty rules as Label, applied to its own ConnectionString slot.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ConnectionString.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.ConnectionString.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ConnectionString.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return connectionString;
            }
            set
            {
                VerifyIsEditable();
                // Trimmed like the other strings before comparing, so a value differing only by
                // surrounding spaces does not mark the slot Dirty once loaded.
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.ConnectionString.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.ConnectionString.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.connectionString != newValue)
                        LoadSpan.ConnectionString.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                connectionString = newValue;
            }
        }

        /// <summary>
        /// Bool property with the same lazy-load path as Label but its own slot, so reading it can
        /// call Fill even when Label is already loaded.
        /// </summary>
        public virtual bool WindowsAuthentication
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.WindowsAuthentication.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.WindowsAuthentication.Load)
                    {
                        LogLazyLoad();
                        loadSpan.WindowsAuthentication.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return windowsAuthentication;
            }
            set
            {
                VerifyIsEditable();
                // Bools are taken as they are; only a change of value, or any write while the slot
                // is None, marks it Dirty.
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.WindowsAuthentication.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.WindowsAuthentication.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.windowsAuthentication != newValue)
                        LoadSpan.WindowsAuthentication.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                windowsAuthentication = newValue;
            }
        }

        /// <summary>
        /// Same lazy-load and dirty rules as Label on the SQLQuery slot.
        /// </summary>
        public virtual string SQLQuery
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.SQLQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.SQLQuery.Load)
                    {
                        LogLazyLoad();
                        loadSpan.SQLQuery.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return sQLQuery;
            }
            set
            {
                VerifyIsEditable();
                // The whole query text is trimmed, so leading and trailing blank lines are removed
                // while inner whitespace and line breaks are kept.
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.SQLQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.SQLQuery.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.sQLQuery != newValue)
                        LoadSpan.SQLQuery.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                sQLQuery = newValue;
            }
        }

        /// <summary>
        /// Same lazy-load and dirty rules as Label on the User slot.
        /// </summary>
        public virtual string User
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.User.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.User.Load)
                    {
                        LogLazyLoad();
                        loadSpan.User.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return user;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.User.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.User.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.user != newValue)
                        LoadSpan.User.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                user = newValue;
            }
        }

        /// <summary>
        /// Same lazy-load and dirty rules as Label on the Password slot.
        /// </summary>
        public virtual string Password
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.Password.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Password.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return password;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.password != newValue)
                        LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                password = newValue;
            }
        }

        /// <summary>
        /// Holds a column name as text; this class does not check that the column exists in the
        /// query result.
        /// </summary>
        public virtual string AssetNameColumn
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.AssetNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.AssetNameColumn.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AssetNameColumn.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return assetNameColumn;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.AssetNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.AssetNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.assetNameColumn != newValue)
                        LoadSpan.AssetNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                assetNameColumn = newValue;
            }
        }

        /// <summary>
        /// Independent of AssetTypeColumn: setting one never changes the other or its slot.
        /// </summary>
        public virtual bool MapAssetType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.MapAssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.MapAssetType.Load)
                    {
                        LogLazyLoad();
                        loadSpan.MapAssetType.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return mapAssetType;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.MapAssetType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.MapAssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.mapAssetType != newValue)
                        LoadSpan.MapAssetType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                mapAssetType = newValue;
            }
        }

        /// <summary>
        /// Column name text with the same trimming and dirty rules as Label.
        /// </summary>
        public virtual string AssetTypeColumn
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.AssetTypeColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.AssetTypeColumn.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AssetTypeColumn.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return assetTypeColumn;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.AssetTypeColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.AssetTypeColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.assetTypeColumn != newValue)
                        LoadSpan.AssetTypeColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                assetTypeColumn = newValue;
            }
        }

        /// <summary>
        /// Independent of the owner column properties: setting it changes only its own slot and
        /// field.
        /// </summary>
        public virtual bool MapAssetOwner
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.MapAssetOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.MapAssetOwner.Load)
                    {
                        LogLazyLoad();
                        loadSpan.MapAssetOwner.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return mapAssetOwner;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.MapAssetOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.MapAssetOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.mapAssetOwner != newValue)
                        LoadSpan.MapAssetOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                mapAssetOwner = newValue;
            }
        }

        /// <summary>
        /// Column name text with the same lazy-load and dirty rules as Label, on its own slot.
        /// </summary>
        public virtual string OwnerFirstNameColumn
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.OwnerFirstNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.OwnerFirstNameColumn.Load)
                    {
                        LogLazyLoad();
                        loadSpan.OwnerFirstNameColumn.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return ownerFirstNameColumn;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.OwnerFirstNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.OwnerFirstNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.ownerFirstNameColumn != newValue)
                        LoadSpan.OwnerFirstNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                ownerFirstNameColumn = newValue;
            }
        }

        /// <summary>
        /// Column name text with the same lazy-load and dirty rules as Label, on its own slot.
        /// </summary>
        public virtual string OwnerLastNameColumn
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.OwnerLastNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.OwnerLastNameColumn.Load)
                    {
                        LogLazyLoad();
                        loadSpan.OwnerLastNameColumn.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return ownerLastNameColumn;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.OwnerLastNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.OwnerLastNameColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.ownerLastNameColumn != newValue)
                        LoadSpan.OwnerLastNameColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                ownerLastNameColumn = newValue;
            }
        }

        /// <summary>
        /// Column name text with the same lazy-load and dirty rules as Label, on its own slot.
        /// </summary>
        public virtual string OwnerEmailColumn
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.OwnerEmailColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.OwnerEmailColumn.Load)
                    {
                        LogLazyLoad();
                        loadSpan.OwnerEmailColumn.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return ownerEmailColumn;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.OwnerEmailColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.OwnerEmailColumn.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.ownerEmailColumn != newValue)
                        LoadSpan.OwnerEmailColumn.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                ownerEmailColumn = newValue;
            }
        }

        /// <summary>
        /// Bool flag with the same lazy-load and dirty rules as WindowsAuthentication.
        /// </summary>
        public virtual bool CreateOwner
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.CreateOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.CreateOwner.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CreateOwner.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return createOwner;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.CreateOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.CreateOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.createOwner != newValue)
                        LoadSpan.CreateOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                createOwner = newValue;
            }
        }

        /// <summary>
        /// Stored as a single trimmed string; this class does not parse or check its contents.
        /// </summary>
        public virtual string MappedColumns
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.MappedColumns.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.MappedColumns.Load)
                    {
                        LogLazyLoad();
                        loadSpan.MappedColumns.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return mappedColumns;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();
                if (IsLoading)
                    LoadSpan.MappedColumns.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.MappedColumns.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.mappedColumns != newValue)
                        LoadSpan.MappedColumns.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                mappedColumns = newValue;
            }
        }

        /// <summary>
        /// Bool flag on its own slot; reading it on a stored entity whose slot is None triggers a
        /// Fill like any other property.
        /// </summary>
        public virtual bool Active
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Active.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.Active.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Active.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return active;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.Active.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.Active.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.active != newValue)
                        LoadSpan.Active.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                active = newValue;
            }
        }

        /// <summary>
        /// Int property with the same lazy-load path as the others on its own slot.
        /// </summary>
        public virtual int AgentThreshold
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.AgentThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.AgentThreshold.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AgentThreshold.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return agentThreshold;
            }
            set
            {
                VerifyIsEditable();
                // Any int is accepted, including negative values; e.g. setting 5 over 5 in state
                // Loaded stays Loaded, while 5 over 3 becomes Dirty.
                int newValue = value;
                if (IsLoading)
                    LoadSpan.AgentThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.AgentThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.agentThreshold != newValue)
                        LoadSpan.AgentThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                agentThreshold = newValue;
            }
        }

        /// <summary>
        /// Read for a new entity before any assignment, this returns DateTime.MinValue.
        /// </summary>
        public virtual System.DateTime DateTimeLastSync
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.DateTimeLastSync.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.DateTimeLastSync.Load)
                    {
                        LogLazyLoad();
                        loadSpan.DateTimeLastSync.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return dateTimeLastSync;
            }
            set
            {
                VerifyIsEditable();
                System.DateTime newValue = value;
                if (IsLoading)
                    LoadSpan.DateTimeLastSync.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    // DateTime inequality compares ticks only, so assigning the same instant with
                    // a different Kind does not mark the slot Dirty outside the None case.
                    if (LoadSpan.DateTimeLastSync.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.dateTimeLastSync != newValue)
                        LoadSpan.DateTimeLastSync.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                dateTimeLastSync = newValue;
            }
        }

        /// <summary>
        /// Bool flag with the same lazy-load and dirty rules as WindowsAuthentication.
        /// </summary>
        public virtual bool OverrideSchedule
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.OverrideSchedule.Load)
                    {
                        LogLazyLoad();
                        loadSpan.OverrideSchedule.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return overrideSchedule;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.OverrideSchedule.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.overrideSchedule != newValue)
                        LoadSpan.OverrideSchedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                overrideSchedule = newValue;
            }
        }

        /// <summary>
        /// Only a stored flag here; setting it does not remove anything in this class.
        /// </summary>
        public virtual bool PendingDeletion
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.PendingDeletion.Load)
                    {
                        LogLazyLoad();
                        loadSpan.PendingDeletion.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return pendingDeletion;
            }
            set
            {
                VerifyIsEditable();
                bool newValue = value;
                if (IsLoading)
                    LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    if (LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.pendingDeletion != newValue)
                        LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                pendingDeletion = newValue;
            }
        }

        /// <summary>
        /// Enum property with the same lazy-load path as the others on its own slot.
        /// </summary>
        public virtual AssetImportSynchronizationFields SyncFields
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.SyncFields.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.SyncFields.Load)
                    {
                        LogLazyLoad();
                        loadSpan.SyncFields.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                return syncFields;
            }
            set
            {
                VerifyIsEditable();
                AssetImportSynchronizationFields newValue = value;
                if (IsLoading)
                    LoadSpan.SyncFields.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    // Enum values compare by their underlying value, so any different value marks
                    // the slot Dirty.
                    if (LoadSpan.SyncFields.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        this.syncFields != newValue)
                        LoadSpan.SyncFields.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                syncFields = newValue;
            }
        }

        /// <summary>
        /// Reference property whose getter never returns null and whose setter ties the referenced
        /// Customer's span to this entity's DefaultOwner slot.
        /// </summary>
        public virtual Customer DefaultOwner
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.DefaultOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.DefaultOwner.Load)
                    {
                        LogLazyLoad();
                        // Unlike the scalar getters, the flag is written through the LoadSpan
                        // property rather than the field.
                        LoadSpan.DefaultOwner.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                // If the field is still null after any Fill, a blank Customer is created so the
                // getter returns an object instead of null.
                if ((object)defaultOwner == null)
                {
                    defaultOwner = new Fenvolia.cSupport.Entities.Customer();
                    // Merge runs before SetLoadSpan while the new customer still holds its own
                    // span; afterwards the customer uses this entity's slot object, so both see
                    // the same load state.
                    LoadSpan.DefaultOwner.Merge(defaultOwner.LoadSpan);
                    defaultOwner.SetLoadSpan(LoadSpan.DefaultOwner);
                    // The placeholder is kept in the field, so later reads return the same object
                    // rather than creating a new one each time.
                    defaultOwner.SetReadOnly();
                }
                return defaultOwner;
            }
            set
            {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Customer newValue = value;
                if (IsLoading)
                    LoadSpan.DefaultOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    // Compared by reference through object casts, so a different Customer instance
                    // marks the slot Dirty even with the same data, and any == operator defined on
                    // Customer is bypassed.
                    if (LoadSpan.DefaultOwner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        (object)this.defaultOwner != (object)newValue)
                        LoadSpan.DefaultOwner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                // Null is accepted; with the slot now Loaded or Dirty the next read skips Fill and
                // creates a blank placeholder instead.
                defaultOwner = newValue;
                if ((object)defaultOwner != null)
                {
                    // Skips the merge when the customer already uses this slot, e.g. when the same
                    // object is assigned again, so the slot is not merged into itself.
                    if ((object)defaultOwner.LoadSpan != (object)this.LoadSpan.DefaultOwner)
                    {
                        LoadSpan.DefaultOwner.Merge(defaultOwner.LoadSpan);
                        defaultOwner.SetLoadSpan(LoadSpan.DefaultOwner);
                    }
                    // The caller's Customer object is altered by the assignment: it may receive
                    // this entity's slot as its span, and SetReadOnly is called on it every time.
                    defaultOwner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Mirrors DefaultOwner for AssetType, with the same placeholder, shared-slot and read-only
        /// handling on the DefaultAssetType slot.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.AssetType DefaultAssetType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.DefaultAssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if (!LoadSpan.DefaultAssetType.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.DefaultAssetType.Load = true;
                    }
                    Services.AssetRDBIntegrationDefinitionService.Fill((AssetRDBIntegrationDefinition)this);
                }
                // A blank AssetType placeholder is created only when the field is null after any
                // Fill, and it is stored for later reads.
                if ((object)defaultAssetType == null)
                {
                    defaultAssetType = new Fenvolia.cSupport.Entities.AssetType();
                    LoadSpan.DefaultAssetType.Merge(defaultAssetType.LoadSpan);
                    defaultAssetType.SetLoadSpan(LoadSpan.DefaultAssetType);
                    defaultAssetType.SetReadOnly();
                }
                return defaultAssetType;
            }
            set
            {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.AssetType newValue = value;
                if (IsLoading)
                    LoadSpan.DefaultAssetType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                else
                {
                    // Reference comparison again: assigning another AssetType instance with equal
                    // data still marks the slot Dirty.
                    if (LoadSpan.DefaultAssetType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None ||
                        (object)this.defaultAssetType != (object)newValue)
                        LoadSpan.DefaultAssetType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                defaultAssetType = newValue;
                if ((object)defaultAssetType != null)
                {
                    // The merge and span swap happen only when the assigned type does not already
                    // use this slot, which avoids merging the slot into itself on reassignment.
                    if ((object)defaultAssetType.LoadSpan != (object)this.LoadSpan.DefaultAssetType)
                    {
                        LoadSpan.DefaultAssetType.Merge(defaultAssetType.LoadSpan);
                        defaultAssetType.SetLoadSpan(LoadSpan.DefaultAssetType);
                    }
                    // Runs even when no span swap happened, so any assigned type ends up with
                    // SetReadOnly called on it.
                    defaultAssetType.SetReadOnly();
                }
            }
        }
        #endregion

        /// <summary>
        /// Unlike the constructor, stores the given span object itself, so the caller and this
        /// entity share it; null is rejected with ArgumentNullException before the field changes.
        /// </summary>
        internal void SetLoadSpan(Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan loadSpan)
        {
            if (loadSpan == null)
                throw new System.ArgumentNullException("loadSpan");
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Cascades to the two references through their fields, not the properties, so a reference
        /// that was never read is not lazily loaded or replaced by a placeholder; null references
        /// are skipped.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if ((object)defaultOwner != null)
                defaultOwner.SetReadOnly();

            if ((object)defaultAssetType != null)
                defaultAssetType.SetReadOnly();
        }
    }
}
