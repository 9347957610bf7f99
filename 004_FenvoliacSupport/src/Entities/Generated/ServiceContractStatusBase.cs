namespace Fenvolia.cSupport.Entities.Generated
{
    using System;

    using Fenvolia;
    using Fenvolia.Data;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Entities.LoadSpans;





    /// <summary>
    /// This class represents an instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase.
    /// This class supports the lazy loading of its members.
    /// DO NOT MAKE CHANGES TO THIS FILE! Instead, make changes to Fenvolia.cSupport.Entities.ServiceContractStatus.
    /// </summary>
    public abstract class ServiceContractStatusBase : EntityBase
    {

        /// <summary>
        /// The LoadSpan object representing the load state for this instance.
        /// </summary>
        private ServiceContractStatusLoadSpan loadSpan;

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase class.
        /// </summary>
        public ServiceContractStatusBase() :
                this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase class.
        /// </summary>
        /// <param name="identifier">The unique identifier for this instance.</param>
        public ServiceContractStatusBase(int identifier) :
                this(identifier, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase class.
        /// </summary>
        /// <param name="identifier">The unique identifier for this instance.</param>
        /// <param name="serviceContractStatusLoadSpan">The LoadSpan object representing the load state for this instance.</param>
        public ServiceContractStatusBase(int identifier, ServiceContractStatusLoadSpan serviceContractStatusLoadSpan) :
                base(identifier)
        {
            // A null span means nothing is loaded yet. Otherwise a new span object is built from
            // the given one instead of keeping the caller's object.
            if (serviceContractStatusLoadSpan == null) {
                this.loadSpan = new ServiceContractStatusLoadSpan(false);
            }
            else {
                this.loadSpan = new ServiceContractStatusLoadSpan(serviceContractStatusLoadSpan);
            }
        }

        /// <summary>
        /// Gets a LoadSpan object representing the load state for this instance.
        /// </summary>
        public ServiceContractStatusLoadSpan LoadSpan
        {
            // Guards against a null field so every property can dereference LoadSpan without its
            // own check.
            get {
                if (this.loadSpan == null) {
                    this.loadSpan = new ServiceContractStatusLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// The Label property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        protected string label = string.Empty;
        /// <summary>
        /// Gets or sets the Label for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        public virtual string Label
        {
            get {
                // Lazy loading runs only for a persisted instance, outside a load pass, whose
                // member is still NotLoaded. Otherwise the field is returned as it is, e.g. an
                // empty Label, false, 0 or None.
                if (!this.IsLoading && !this.IsNew && LoadSpan.Label.State == LoadSpanState.NotLoaded) {
                    // The Load flag is raised before Fill so the request names this member, and
                    // the log entry is written only when the flag is first raised. If Fill leaves
                    // the state NotLoaded, every read calls Fill again.
                    if (!LoadSpan.Label.Load) {
                        LogLazyLoad();
                        this.loadSpan.Label.Load = true;
                    }
                    ServiceContractStatusService.Fill((Fenvolia.cSupport.Entities.ServiceContractStatus)this);
                }
                return this.label;
            }
            set {
                VerifyIsEditable();
                // Null becomes empty and whitespace is trimmed before comparing, so "  Open " over
                // a loaded "Open" counts as no change.
                string newValue = (value == null) ? string.Empty : value.Trim();
                // Values assigned during a load pass come from the store, so they mark the member
                // Loaded instead of Dirty.
                if (this.IsLoading) {
                    LoadSpan.Label.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Label.State == LoadSpanState.NotLoaded || this.label != newValue) {
                    LoadSpan.Label.SetState(LoadSpanState.Dirty);
                }
                this.label = newValue;
            }
        }

        /// <summary>
        /// The PendingDeletion property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        protected bool pendingDeletion;
        /// <summary>
        /// Gets or sets the PendingDeletion for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        public virtual bool PendingDeletion
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.PendingDeletion.Load) {
                        LogLazyLoad();
                        this.loadSpan.PendingDeletion.Load = true;
                    }
                    ServiceContractStatusService.Fill((Fenvolia.cSupport.Entities.ServiceContractStatus)this);
                }
                return this.pendingDeletion;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;
                if (this.IsLoading) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != newValue) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                }
                this.pendingDeletion = newValue;
            }
        }

        /// <summary>
        /// The Position property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        protected int position;
        /// <summary>
        /// Gets or sets the Position for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        public virtual int Position
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.Position.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Position.Load) {
                        LogLazyLoad();
                        this.loadSpan.Position.Load = true;
                    }
                    ServiceContractStatusService.Fill((Fenvolia.cSupport.Entities.ServiceContractStatus)this);
                }
                return this.position;
            }
            set {
                VerifyIsEditable();
                int newValue = value;
                if (this.IsLoading) {
                    LoadSpan.Position.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Position.State == LoadSpanState.NotLoaded || this.position != newValue) {
                    LoadSpan.Position.SetState(LoadSpanState.Dirty);
                }
                this.position = newValue;
            }
        }

        /// <summary>
        /// The EudLabel property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        protected string eudLabel = string.Empty;
        /// <summary>
        /// Gets or sets the EudLabel for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        public virtual string EudLabel
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.EudLabel.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.EudLabel.Load) {
                        LogLazyLoad();
                        this.loadSpan.EudLabel.Load = true;
                    }
                    ServiceContractStatusService.Fill((Fenvolia.cSupport.Entities.ServiceContractStatus)this);
                }
                return this.eudLabel;
            }
            set {
                VerifyIsEditable();
                // Uses the same null-to-empty trimming as Label.
                string newValue = (value == null) ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    LoadSpan.EudLabel.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.EudLabel.State == LoadSpanState.NotLoaded || this.eudLabel != newValue) {
                    LoadSpan.EudLabel.SetState(LoadSpanState.Dirty);
                }
                this.eudLabel = newValue;
            }
        }

        /// <summary>
        /// The Type property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        protected ServiceContractStatusTypes type = ServiceContractStatusTypes.None;
        /// <summary>
        /// Gets or sets the Type for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractStatusBase" />.
        /// </summary>
        public virtual ServiceContractStatusTypes Type
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.Type.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Type.Load) {
                        LogLazyLoad();
                        this.loadSpan.Type.Load = true;
                    }
                    ServiceContractStatusService.Fill((Fenvolia.cSupport.Entities.ServiceContractStatus)this);
                }
                return this.type;
            }
            set {
                VerifyIsEditable();
                ServiceContractStatusTypes newValue = value;
                if (this.IsLoading) {
                    LoadSpan.Type.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Type.State == LoadSpanState.NotLoaded || this.type != newValue) {
                    LoadSpan.Type.SetState(LoadSpanState.Dirty);
                }
                this.type = newValue;
            }
        }

        /// <summary>
        /// Installs the given span object itself with no copy, so a parent entity can share one
        /// span with this status. Null is rejected because every property dereferences this field.
        /// </summary>
        internal void SetLoadSpan(ServiceContractStatusLoadSpan loadSpan) {
            if (loadSpan == null) {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// This status holds no related entities, so there is nothing to cascade beyond the base
        /// call.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
        }

    }
}
