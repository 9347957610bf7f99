namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Information about an event in the system written to the event log.
    /// </summary>
    public abstract class EventLogEntryBase : Fenvolia.cSupport.Entities.EntityBase
    {
        #region PRIVATE MEMBERS
        
        protected int eventID;

        /// <summary>
        /// Per-field load state for this entry. It is set by the constructor or by SetLoadSpan, and
        /// the one from SetLoadSpan may be shared with another object.
        /// </summary>
        Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan loadSpan;
        #endregion PRIVATE MEMBERS

        #region CONSTRUCTORS
        public EventLogEntryBase()
            : this(0)
        {
        }
        
        public EventLogEntryBase(int identifier)
            : this(identifier, null)
        {
        }
        /// <summary>
        /// These defaults are returned for a new entry: MinValue for Date, empty strings for the
        /// text fields and 0 for EventID.
        /// </summary>
        protected System.DateTime date = System.DateTime.MinValue;

        protected string type = System.String.Empty;

        protected string source = System.String.Empty;

        protected string entry = System.String.Empty;

        public EventLogEntryBase(
            int identifier,
            Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan eventLogEntryLoadSpan)
            : base(identifier)
        {
            // A null span gives one with nothing marked for load. A supplied span is never stored
            // as is; a new span is built from it.
            if (eventLogEntryLoadSpan == null)
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan(false);
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan(eventLogEntryLoadSpan);
            }
        }

        #endregion GENERATED CONSTRUCTORS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Creates an empty span if none is set, so the getters and setters can always use it.
        /// </summary>
        public Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan(false);
                }

                return this.loadSpan;
            }
        }

        /// <summary>
        /// The date and time that the event was logged.
        /// 
        /// @return System.DateTime
        /// </summary>
        public virtual System.DateTime Date
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The DateTime data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The DateTime is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Date.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    // Only the first miss logs the lazy load and raises Load. Fill is still called
                    // on every read while the state stays NotLoaded. New entries and reads during
                    // a load return the field as it is.
                    if (!this.LoadSpan.Date.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Date.Load = true;
                    }
                    // The cast to EventLogEntry throws InvalidCastException for any other subclass
                    // of this base.
                    Services.EventLogEntryService.Fill((EventLogEntry)this);
                }

                return this.date;
            }
            set
            {
                // Editability is checked before the state or the field is touched.
                this.VerifyIsEditable();
                System.DateTime newValue = value;

                // The DateTime value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    // Values set during a load are marked Loaded, not Dirty, whatever the previous
                    // state. So data from the server is not reported as a change.
                    this.LoadSpan.Date.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Date.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.date != newValue)
                {
                    // Outside a load, the first write to an unloaded field is Dirty even if it
                    // equals the default. Later writes are Dirty only when the value differs.
                    this.LoadSpan.Date.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.date = newValue;
            }
        }
        /// <summary>
        /// The type of event (e.g. Information, Warning, Error, etc.).
        /// 
        /// @return System.String
        /// </summary>
        public virtual System.String Type
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The String data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The String is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Type.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Type.Load = true;
                    }
                    Services.EventLogEntryService.Fill((EventLogEntry)this);
                }

                return this.type;
            }
            set
            {
                this.VerifyIsEditable();
                // Null becomes empty and the value is trimmed before the comparison. So assigning
                // " Error " over "Error" leaves the state unchanged.
                System.String newValue = (value == null) ? System.String.Empty : value.Trim();

                // The String value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.type != newValue)
                {
                    this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.type = newValue;
            }
        }
        /// <summary>
        /// The source of the event (e.g. the application or system process that raised the event, service, etc.).
        /// 
        /// @return System.String
        /// </summary>
        public virtual System.String Source
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The String data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The String is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Source.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Source.Load = true;
                    }
                    Services.EventLogEntryService.Fill((EventLogEntry)this);
                }

                return this.source;
            }
            set
            {
                this.VerifyIsEditable();
                System.String newValue = (value == null) ? System.String.Empty : value.Trim();

                // The String value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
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
        /// The unique identifier for the logged event.
        /// 
        /// @return System.Int32
        /// </summary>
        public virtual System.Int32 EventID
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The Int32 data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The Int32 is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.EventID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.EventID.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.EventID.Load = true;
                    }
                    Services.EventLogEntryService.Fill((EventLogEntry)this);
                }

                return this.eventID;
            }
            set
            {
                this.VerifyIsEditable();
                System.Int32 newValue = value;

                // The Int32 value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.EventID.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.EventID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.eventID != newValue)
                {
                    this.LoadSpan.EventID.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.eventID = newValue;
            }
        }
        /// <summary>
        /// The event log message describing the entry.
        /// 
        /// @return System.String
        /// </summary>
        public virtual System.String Entry
        {
            get
            {
                // Lazy load fill if:
                // 1) The LoadSpanState is Not Loaded. (The String data member has not been loaded already.)
                // 2) The property is not being loaded via the PopulateEntity method.
                // 3) The String is not being loaded/created because the instance of the Entity is new.
                if (!IsLoading && !IsNew && this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Entry.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Entry.Load = true;
                    }
                    Services.EventLogEntryService.Fill((EventLogEntry)this);
                }

                return this.entry;
            }
            set
            {
                this.VerifyIsEditable();
                System.String newValue = (value == null) ? System.String.Empty : value.Trim();

                // The String value is considered "dirty" if the LoadSpanState of the property is moving from "Not Loaded" to "Loaded" or if the reference has been changed.
                if (this.IsLoading)
                {
                    this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.entry != newValue)
                {
                    this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                this.entry = newValue;
            }
        }
        #endregion GENERATED CONSTRUCTORS

        #region GENERATED METHODS

        /// <summary>
        /// Unlike the constructor, this keeps the given instance itself, so load state is shared
        /// with any other holder, such as a parent entity. Null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }

        #endregion GENERATED METHODS

        #region HELPER METHODS
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion HELPER METHODS
    }
}
