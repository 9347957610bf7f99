using System;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// The base class entity object for the <see cref="IncidentWorkflowGroup"/> entity. This is an abstract entity object.
    /// </summary>
    public abstract class IncidentWorkflowGroupBase: EntityBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentWorkflowGroupBase" /> class.
        /// </summary>
        public IncidentWorkflowGroupBase() : this(0)
        {
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="IncidentWorkflowGroupBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        public IncidentWorkflowGroupBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentWorkflowGroupBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        /// <param name="incidentWorkflowGroupLoadSpan">The <see cref="LoadSpans.IncidentWorkflowGroupLoadSpan" /> instance to be used.</param>
        public IncidentWorkflowGroupBase(int identifier, LoadSpans.IncidentWorkflowGroupLoadSpan incidentWorkflowGroupLoadSpan) : base(identifier)
        {
            // Every constructor ends here, so loadSpan is never null. A supplied span is used to
            // build a new span object rather than stored as given.
            if (incidentWorkflowGroupLoadSpan == null) {
                loadSpan = new LoadSpans.IncidentWorkflowGroupLoadSpan(false);
            } else {
                loadSpan = new LoadSpans.IncidentWorkflowGroupLoadSpan(incidentWorkflowGroupLoadSpan);
            }
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets the <see cref="LoadSpans.IncidentWorkflowGroupLoadSpan" /> object for this instance.
        /// </summary>
        public LoadSpans.IncidentWorkflowGroupLoadSpan LoadSpan { 
            get { 
                if (loadSpan == null) {
                    loadSpan = new LoadSpans.IncidentWorkflowGroupLoadSpan(false);
                }
                return loadSpan; 
            } 
        }

        /// <summary>
        /// Gets and sets the WorkflowGroupGuid property.
        /// </summary>
        public virtual Guid WorkflowGroupGuid
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.WorkflowGroupGuid.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.WorkflowGroupGuid.Load) {
                        LogLazyLoad();
                        loadSpan.WorkflowGroupGuid.Load = true;
                    }
                    Services.IncidentWorkflowGroupService.Fill((IncidentWorkflowGroup) this);
                }
                return this.workflowGroupGuid;
            }
            set
            {
                VerifyIsEditable();
                Guid ccValue = value;
                if (IsLoading) { 
                    LoadSpan.WorkflowGroupGuid.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.WorkflowGroupGuid.State == LoadSpans.LoadSpanState.Unloaded || this.workflowGroupGuid != ccValue) {
                    LoadSpan.WorkflowGroupGuid.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.workflowGroupGuid = ccValue;
            }
        }

        /// <summary>
        /// Gets and sets the Incident property.
        /// </summary>
        public virtual Incident Incident
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Incident.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.Incident.Load) {
                        LogLazyLoad();
                        loadSpan.Incident.Load = true;
                    }
                    Services.IncidentWorkflowGroupService.Fill((IncidentWorkflowGroup) this);
                }
                // This getter never returns null. When nothing has been assigned or filled, it
                // creates a placeholder Incident, which on a new instance is always the case. The
                // placeholder uses this entity's Incident span and is read-only, so it cannot be
                // edited through this parent.
                if (incident == null) {
                    incident = new Incident();
                    // Merge receives the placeholder's original span before SetLoadSpan replaces
                    // it with the shared span.
                    LoadSpan.Incident.Merge(incident.LoadSpan);
                    incident.SetLoadSpan(LoadSpan.Incident);
                    incident.SetReadOnly();
                }
                return this.incident;
            }
            set
            {
                VerifyIsEditable();
                Incident ccValue = value;
                if (IsLoading) { 
                    LoadSpan.Incident.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.Incident.State == LoadSpans.LoadSpanState.Unloaded || this.incident != ccValue) {
                    // Dirty is decided by reference. A different Incident object holding the same
                    // data still marks a Loaded field Dirty.
                    LoadSpan.Incident.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.incident = ccValue;
                if (incident != null) {
                    // Skips the merge when the incident already uses this span, for example when
                    // the same incident is assigned again.
                    if (!Object.ReferenceEquals(incident.LoadSpan, LoadSpan.Incident)) {
                        LoadSpan.Incident.Merge(incident.LoadSpan);
                        incident.SetLoadSpan(LoadSpan.Incident);
                    }
                    // Every assigned incident is made read-only, including the caller's own
                    // instance, and this also happens while IsLoading. Assigning null leaves the
                    // field null, so the next read returns a new placeholder.
                    incident.SetReadOnly();
                }
            }
        }
        /// <summary>
        /// Sets the <see cref="LoadSpan" /> property object.
        /// </summary>
        internal void SetLoadSpan(LoadSpans.IncidentWorkflowGroupLoadSpan loadSpan)
        {
            if (loadSpan == null) {
                throw (new ArgumentNullException("loadSpan"));
            }
            this.loadSpan = loadSpan;
        }

        #endregion Properties
        #region Fields

        private LoadSpans.IncidentWorkflowGroupLoadSpan loadSpan;
        /// <summary>The member variable for the WorkflowGroupGuid property.</summary>
        protected Guid workflowGroupGuid = Guid.Empty;

        /// <summary>
        /// The entity based member variable for the Incident property.
        /// </summary>
        protected Incident incident;
        #endregion Fields
        
        #region Methods

        /// <summary>Sets the read-only state of this instance and its related incident.</summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            // Passes the read-only state on only to an incident already held. A placeholder
            // created later by the getter is made read-only there.
            if (incident != null) {
                incident.SetReadOnly();
            }
        }
        #endregion Methods
    }
}
