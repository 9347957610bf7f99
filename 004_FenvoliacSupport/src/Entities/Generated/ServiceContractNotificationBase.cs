/*
 * Lazily loads, tracks and guards the fields of a service contract notification, which derives
 * from EntityBase. A per-instance load span records a state for each member. Each getter on a
 * saved, idle instance whose member is still NotLoaded calls
 * ServiceContractNotificationService.Fill on itself and then returns the field. Each setter first
 * checks that the entity may be edited, then marks the member Loaded while loading or Dirty
 * otherwise. The three entity-valued members share their child span with the child entity and
 * force it read-only, and SetReadOnly cascades the same lock down to them.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    using System;

    using Fenvolia;
    using Fenvolia.Data;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Entities.LoadSpans;





    /// <summary>
    /// This class represents an instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase.
    /// This class supports the lazy loading of its members.
    /// DO NOT MAKE CHANGES TO THIS FILE! Instead, make changes to Fenvolia.cSupport.Entities.ServiceContractNotification.
    /// </summary>
    public abstract class ServiceContractNotificationBase : EntityBase
    {

        /// <summary>
        /// The LoadSpan object representing the load state for this instance.
        /// </summary>
        private ServiceContractNotificationLoadSpan loadSpan;

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase class.
        /// </summary>
        public ServiceContractNotificationBase() :
                this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase class.
        /// </summary>
        /// <param name="identifier">The unique identifier for this instance.</param>
        public ServiceContractNotificationBase(int identifier) :
                this(identifier, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase class.
        /// </summary>
        /// <param name="identifier">The unique identifier for this instance.</param>
        /// <param name="serviceContractNotificationLoadSpan">The LoadSpan object representing the load state for this instance.</param>
        public ServiceContractNotificationBase(int identifier, ServiceContractNotificationLoadSpan serviceContractNotificationLoadSpan) :
                base(identifier)
        {
            // With no span supplied, as from the parameterless and identifier-only constructors, a
            // fresh span is built with false. A default instance therefore has identifier 0 and
            // its own empty span.
            if (serviceContractNotificationLoadSpan == null) {
                this.loadSpan = new ServiceContractNotificationLoadSpan(false);
            }
            else {
                // A new span object is built from the supplied one, so the instance never holds
                // the caller's span object itself. SetLoadSpan, by contrast, stores the exact
                // object it is given.
                this.loadSpan = new ServiceContractNotificationLoadSpan(serviceContractNotificationLoadSpan);
            }
        }

        /// <summary>
        /// Gets a LoadSpan object representing the load state for this instance.
        /// </summary>
        public ServiceContractNotificationLoadSpan LoadSpan
        {
            get {
                // The getter never returns null, so the member getters below can dereference
                // LoadSpan without a check.
                if (this.loadSpan == null) {
                    this.loadSpan = new ServiceContractNotificationLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// The DateCreated property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected System.DateTime dateCreated = System.DateTime.MinValue;
        /// <summary>
        /// Gets or sets the DateCreated for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual System.DateTime DateCreated
        {
            get {
                // New instances and instances in the middle of loading return the field unchanged.
                // Only a saved, idle instance whose DateCreated is still NotLoaded reaches the
                // service. The other members repeat this same guard against their own span entry.
                if (!this.IsLoading && !this.IsNew && LoadSpan.DateCreated.State == LoadSpanState.NotLoaded) {
                    // The lazy load is logged and the Load flag raised only the first time. A
                    // later read that still finds the member NotLoaded skips the log but calls
                    // Fill again.
                    if (!LoadSpan.DateCreated.Load) {
                        LogLazyLoad();
                        // The raw field is safe to use here because the LoadSpan property on the
                        // line above has already ensured it is non-null.
                        this.loadSpan.DateCreated.Load = true;
                    }
                    // The cast requires the runtime type to be ServiceContractNotification, or it
                    // throws InvalidCastException. The getter then returns whatever the field
                    // holds after Fill.
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                return this.dateCreated;
            }
            set {
                VerifyIsEditable();
                System.DateTime newValue = value;
                // Values set during loading count as Loaded rather than Dirty, so filling an
                // entity from storage leaves it unmodified.
                if (this.IsLoading) {
                    LoadSpan.DateCreated.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.DateCreated.State == LoadSpanState.NotLoaded || this.dateCreated != newValue) {
                    LoadSpan.DateCreated.SetState(LoadSpanState.Dirty);
                }
                this.dateCreated = newValue;
            }
        }

        /// <summary>
        /// The Message property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected string message = string.Empty;
        /// <summary>
        /// Gets or sets the Message for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual string Message
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.Message.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Message.Load) {
                        LogLazyLoad();
                        this.loadSpan.Message.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                return this.message;
            }
            set {
                VerifyIsEditable();
                // Null becomes an empty string and other values are trimmed before the comparison.
                // For example, if Message has been loaded as "Hi", assigning " Hi " stores "Hi",
                // compares equal and leaves the state Loaded.
                string newValue = (value == null) ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    LoadSpan.Message.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Message.State == LoadSpanState.NotLoaded || this.message != newValue) {
                    LoadSpan.Message.SetState(LoadSpanState.Dirty);
                }
                this.message = newValue;
            }
        }

        /// <summary>
        /// The Guid property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;
        /// <summary>
        /// Gets or sets the Guid for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual System.Guid Guid
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.Guid.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Guid.Load) {
                        LogLazyLoad();
                        this.loadSpan.Guid.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                return this.guid;
            }
            set {
                VerifyIsEditable();
                // No normalisation is applied here, so Guid.Empty is stored as given and compared
                // like any other value.
                System.Guid newValue = value;
                if (this.IsLoading) {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != newValue) {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }
                this.guid = newValue;
            }
        }

        /// <summary>
        /// The ServiceContractEvent property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected ServiceContractNotificationEvent serviceContractEvent = ServiceContractNotificationEvent.None;
        /// <summary>
        /// Gets or sets the ServiceContractEvent for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual ServiceContractNotificationEvent ServiceContractEvent
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.ServiceContractEvent.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.ServiceContractEvent.Load) {
                        LogLazyLoad();
                        this.loadSpan.ServiceContractEvent.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                return this.serviceContractEvent;
            }
            set {
                VerifyIsEditable();
                ServiceContractNotificationEvent newValue = value;
                if (this.IsLoading) {
                    LoadSpan.ServiceContractEvent.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.ServiceContractEvent.State == LoadSpanState.NotLoaded || this.serviceContractEvent != newValue) {
                    LoadSpan.ServiceContractEvent.SetState(LoadSpanState.Dirty);
                }
                this.serviceContractEvent = newValue;
            }
        }

        /// <summary>
        /// The ServiceContract property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected ServiceContract serviceContract;
        /// <summary>
        /// Gets or sets the ServiceContract for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual ServiceContract ServiceContract
        {
            get {
                // Entity-valued members use the public LoadSpan property rather than the raw field
                // when raising the Load flag, but otherwise follow the same lazy-load rule.
                if (!this.IsLoading && !this.IsNew && LoadSpan.ServiceContract.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.ServiceContract.Load) {
                        LogLazyLoad();
                        this.LoadSpan.ServiceContract.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                // After any fill, a null child is replaced with a new empty ServiceContract, so
                // this getter never returns null. For example, assigning null and then reading
                // returns the empty placeholder, because the state is Dirty and no Fill runs.
                if (this.serviceContract == null)
                {
                    this.serviceContract = new Fenvolia.cSupport.Entities.ServiceContract();
                    // The placeholder's own span state is merged into this entity's
                    // ServiceContract entry before the child adopts that entry. Parent and child
                    // then share one span object for the child's members.
                    this.LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
                    this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
                    // The placeholder is locked, so it cannot be edited through this notification.
                    this.serviceContract.SetReadOnly();
                }
                return this.serviceContract;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ServiceContract newValue = value;
                if (this.IsLoading) {
                    LoadSpan.ServiceContract.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.ServiceContract.State == LoadSpanState.NotLoaded || this.serviceContract != newValue) {
                    LoadSpan.ServiceContract.SetState(LoadSpanState.Dirty);
                }
                this.serviceContract = newValue;
                // Null may be assigned and is stored as null. The getter, not the setter, supplies
                // the empty placeholder later.
                if (this.serviceContract != null)
                {
                    // The merge runs only when the child does not already share this entity's span
                    // entry, so a child read from this getter and set back is not merged into its
                    // own span.
                    if (this.serviceContract.LoadSpan != this.LoadSpan.ServiceContract)
                    {
                        this.LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
                        this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
                    }
                    // Every assigned child is made read-only, whether or not its span was merged.
                    this.serviceContract.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// The Author property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected SupportRepresentative author;
        /// <summary>
        /// Gets or sets the Author for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual SupportRepresentative Author
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.Author.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Author.Load) {
                        LogLazyLoad();
                        this.LoadSpan.Author.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                if (this.author == null)
                {
                    // As with ServiceContract, an absent Author is replaced with an empty
                    // read-only SupportRepresentative that shares this entity's Author span entry.
                    this.author = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    this.LoadSpan.Author.Merge(this.author.LoadSpan);
                    this.author.SetLoadSpan(this.LoadSpan.Author);
                    this.author.SetReadOnly();
                }
                return this.author;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
                if (this.IsLoading) {
                    LoadSpan.Author.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Author.State == LoadSpanState.NotLoaded || this.author != newValue) {
                    LoadSpan.Author.SetState(LoadSpanState.Dirty);
                }
                this.author = newValue;
                if (this.author != null)
                {
                    // Author and InitiatingSupportRep each keep a separate span entry. The same
                    // SupportRepresentative assigned to both is first merged into and bound to the
                    // Author entry, then rebound to the InitiatingSupportRep entry when assigned
                    // there.
                    if (this.author.LoadSpan != this.LoadSpan.Author)
                    {
                        this.LoadSpan.Author.Merge(this.author.LoadSpan);
                        this.author.SetLoadSpan(this.LoadSpan.Author);
                    }
                    this.author.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// The InitiatingSupportRep property for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        protected SupportRepresentative initiatingSupportRep;
        /// <summary>
        /// Gets or sets the InitiatingSupportRep for this <see cref="Fenvolia.cSupport.Entities.Generated.ServiceContractNotificationBase" />.
        /// </summary>
        public virtual SupportRepresentative InitiatingSupportRep
        {
            get {
                if (!this.IsLoading && !this.IsNew && LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.InitiatingSupportRep.Load) {
                        LogLazyLoad();
                        this.LoadSpan.InitiatingSupportRep.Load = true;
                    }
                    ServiceContractNotificationService.Fill((Fenvolia.cSupport.Entities.ServiceContractNotification)this);
                }
                if (this.initiatingSupportRep == null)
                {
                    // Each getter creates its own placeholder, so an empty Author and an empty
                    // InitiatingSupportRep are distinct objects.
                    this.initiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
                    this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
                    this.initiatingSupportRep.SetReadOnly();
                }
                return this.initiatingSupportRep;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
                if (this.IsLoading) {
                    LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded || this.initiatingSupportRep != newValue) {
                    LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Dirty);
                }
                this.initiatingSupportRep = newValue;
                if (this.initiatingSupportRep != null)
                {
                    if (this.initiatingSupportRep.LoadSpan != this.LoadSpan.InitiatingSupportRep)
                    {
                        this.LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
                        this.initiatingSupportRep.SetLoadSpan(this.LoadSpan.InitiatingSupportRep);
                    }
                    this.initiatingSupportRep.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Unlike the constructor, this method keeps the exact object it is given, and that sharing
        /// is what the child-entity getters in other entities rely on. A null span is rejected with
        /// ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(ServiceContractNotificationLoadSpan loadSpan) {
            if (loadSpan == null) {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// The children are read through their fields, not their getters. This avoids triggering a
        /// Fill or creating placeholders just to lock them, and it skips any child that is still
        /// null.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if (this.serviceContract != null) {
                this.serviceContract.SetReadOnly();
            }
            if (this.author != null) {
                this.author.SetReadOnly();
            }
            if (this.initiatingSupportRep != null) {
                this.initiatingSupportRep.SetReadOnly();
            }
        }

    }
}
