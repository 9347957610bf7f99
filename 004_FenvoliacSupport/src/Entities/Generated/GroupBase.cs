namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// A group of users and other groups on the system.
    /// 
    /// When <see cref="Location">Location</see> is set to a valid Location, the group is
    /// specific to that Location.  When <see cref="Location">Location</see> is set to
    /// null, the Group will apply to all Locations.
    /// </summary>
    public abstract class GroupBase : Fenvolia.cSupport.Entities.EntityBase
    {
        #region PRIVATE MEMBERS
        
        protected bool pendingDeletion;

        /// <summary>
        /// Once assigned or read, these nested entities use a sub-span of this group's load span
        /// and are read-only.
        /// </summary>
        protected Fenvolia.cSupport.Entities.Location location;
        protected Fenvolia.cSupport.Entities.ConfigurationItem associatedConfigurationItem;

        /// <summary>
        /// Per-field load state. Its Location and AssociatedConfigurationItem sub-spans are handed
        /// to those nested entities.
        /// </summary>
        Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan loadSpan;
        #endregion PRIVATE MEMBERS

        #region CONSTRUCTORS
        public GroupBase()
            : this(0)
        {
        }
        
        public GroupBase(int identifier)
            : this(identifier, null)
        {
        }
        protected string name = System.String.Empty;

        protected string description = System.String.Empty;

        /// <summary>
        /// Both start at -1 cast to the enum, not the enum's zero value, until they are loaded or
        /// assigned.
        /// </summary>
        protected Fenvolia.cSupport.Entities.GroupTypes groupType = (GroupTypes)(-1);

        protected Fenvolia.cSupport.Entities.GroupSource source = (GroupSource)(-1);

        public GroupBase(
            int identifier,
            Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan groupLoadSpan)
            : base(identifier)
        {
            // A null span gives one with nothing marked for load. Otherwise a new span is built
            // from the given one, and the given instance is never stored.
            if (groupLoadSpan == null)
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(false);
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(groupLoadSpan);
            }
        }

        #endregion GENERATED CONSTRUCTORS

        #region PUBLIC PROPERTIES

        public Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan(false);
                }

                return this.loadSpan;
            }
        }

        /// <summary>
        /// The name of the group.
        /// 
        /// @return System.String
        /// </summary>
        public virtual string Name
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The String data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The String is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    // Only the first miss logs and raises Load. Fill runs on every read while the
                    // state stays NotLoaded.
                    if (!this.LoadSpan.Name.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Name.Load = true;
                    }
                    // The cast to Group throws InvalidCastException for any other subclass of this
                    // base.
                    Services.GroupService.Fill((Group)this);
                }

                return this.name;
            }
            set
            {
                this.VerifyIsEditable();
                // Trimmed, with null made empty, before the comparison. So changes in surrounding
                // whitespace alone do not mark a loaded field Dirty.
                string newValue = (value == null) ? System.String.Empty : value.Trim();

                // The String value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    // During a load the field is marked Loaded, never Dirty.
                    this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.name != newValue)
                {
                    // Outside a load, the first write to an unloaded field is always Dirty, even
                    // with the current value.
                    this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.name = newValue;
            }
        }
        /// <summary>
        /// A brief description about the group.
        /// 
        /// @return System.String
        /// </summary>
        public virtual string Description
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The String data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The String is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Description.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Description.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Description.Load = true;
                    }
                    Services.GroupService.Fill((Group)this);
                }

                return this.description;
            }
            set
            {
                this.VerifyIsEditable();
                string newValue = (value == null) ? System.String.Empty : value.Trim();

                // The String value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Description.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.description != newValue)
                {
                    this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.description = newValue;
            }
        }
        /// <summary>
        /// A value identifying whether the group is pending deletion.
        /// 
        /// @return System.Boolean
        /// </summary>
        public virtual bool PendingDeletion
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The Boolean data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The Boolean is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.PendingDeletion.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.PendingDeletion.Load = true;
                    }
                    Services.GroupService.Fill((Group)this);
                }

                return this.pendingDeletion;
            }
            set
            {
                this.VerifyIsEditable();
                bool newValue = value;

                // The Boolean value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.pendingDeletion != newValue)
                {
                    this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.pendingDeletion = newValue;
            }
        }
        /// <summary>
        /// The type of the group.
        /// 
        /// @return GroupTypes
        /// </summary>
        public virtual GroupTypes GroupType
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The GroupTypes data member has not been loaded already.)             // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The GroupTypes is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.GroupType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.GroupType.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.GroupType.Load = true;
                    }
                    Services.GroupService.Fill((Group)this);
                }

                return this.groupType;
            }
            set
            {
                this.VerifyIsEditable();
                // Enum values are stored as given, with no range check here.
                GroupTypes newValue = value;

                // The GroupTypes value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.GroupType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.GroupType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.groupType != newValue)
                {
                    this.LoadSpan.GroupType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.groupType = newValue;
            }
        }
        /// <summary>
        /// The source of the group.
        /// 
        /// @return GroupSource
        /// </summary>
        public virtual GroupSource Source
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The GroupSource data member has not been loaded already.)             // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The GroupSource is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Source.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Source.Load = true;
                    }
                    Services.GroupService.Fill((Group)this);
                }

                return this.source;
            }
            set
            {
                this.VerifyIsEditable();
                GroupSource newValue = value;

                // The GroupSource value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.source != newValue)
                {
                    this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.source = newValue;
            }
        }
        /// <summary>
        /// When set, the group applies to this location only otherwise this is a Universal group.
        /// 
        /// @return Location
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.Location Location
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The Location data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The Location is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Location.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Location.Load = true;
                    }

                    Services.GroupService.Fill((Group)this);
                }

                // The getter never returns null. If no Location is set even after the fill, a
                // blank one is created, tied to this group's sub-span and made read-only. A
                // universal group therefore reads back as this placeholder, not null.
                if (this.location == null)
                {
                    this.location = new Location();
                    // Merge runs before SetLoadSpan, so the new object's span state is folded into
                    // the group's sub-span before that sub-span replaces it.
                    this.LoadSpan.Location.Merge(this.location.LoadSpan);
                    this.location.SetLoadSpan(this.LoadSpan.Location);
                    // Made read-only so the location cannot be edited through the group.
                    this.location.SetReadOnly();
                }

                return this.location;
            }
            set
            {
                this.VerifyIsEditable();
                // Null is accepted and makes the group apply to all locations.
                Location newValue = value;

                // The Location value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.Location.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.location != newValue)
                {
                    this.LoadSpan.Location.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.location = newValue;

                if (this.location != null)
                {
                    // Skips the merge when the location already uses this group's sub-span, e.g.
                    // when the same instance is assigned again.
                    if (!object.ReferenceEquals(this.location.LoadSpan, this.LoadSpan.Location))
                    {
                        this.LoadSpan.Location.Merge(this.location.LoadSpan);
                        this.location.SetLoadSpan(this.LoadSpan.Location);
                    }
                    // The assigned instance itself becomes read-only, including for the caller
                    // that passed it in.
                    this.location.SetReadOnly();
                }
            }
        }
        /// <summary>
        /// The group's associated configuration item.
        /// 
        /// @return ConfigurationItem
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.ConfigurationItem AssociatedConfigurationItem
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The ConfigurationItem data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The ConfigurationItem is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.AssociatedConfigurationItem.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.AssociatedConfigurationItem.Load = true;
                    }

                    Services.GroupService.Fill((Group)this);
                }

                // Same placeholder rule as Location: when nothing is set, a blank read-only item
                // is returned instead of null.
                if (this.associatedConfigurationItem == null)
                {
                    this.associatedConfigurationItem = new ConfigurationItem();
                    // Merge before SetLoadSpan, for the same reason as Location.
                    this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
                    this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    this.associatedConfigurationItem.SetReadOnly();
                }

                return this.associatedConfigurationItem;
            }
            set
            {
                this.VerifyIsEditable();
                // Null is accepted, and the next read then returns a blank read-only placeholder.
                ConfigurationItem newValue = value;

                // The ConfigurationItem value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.AssociatedConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.associatedConfigurationItem != newValue)
                {
                    this.LoadSpan.AssociatedConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.associatedConfigurationItem = newValue;

                if (this.associatedConfigurationItem != null)
                {
                    // Merges and shares the group's sub-span only when the item does not already
                    // use it.
                    if (!object.ReferenceEquals(this.associatedConfigurationItem.LoadSpan, this.LoadSpan.AssociatedConfigurationItem))
                    {
                        this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
                        this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    }
                    this.associatedConfigurationItem.SetReadOnly();
                }
            }
        }
        #endregion GENERATED CONSTRUCTORS

        #region GENERATED METHODS

        /// <summary>
        /// Stores the given span itself, so load state is shared with its other holder. Null throws
        /// ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }

        #endregion GENERATED METHODS

        #region HELPER METHODS
        /// <summary>
        /// Also makes the nested Location and configuration item read-only if present. Placeholders
        /// created later by the getters make themselves read-only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (this.location != null)
            {
                this.location.SetReadOnly();
            }
            if (this.associatedConfigurationItem != null)
            {
                this.associatedConfigurationItem.SetReadOnly();
            }
        }
        #endregion HELPER METHODS
    }
}
