/*
 * Holds a correspondence record's seven scalar values and eight associated entities, and tracks
 * for each member whether it is not loaded, loaded or dirty in one CorrespondenceLoadSpan. Reading
 * a member of a persisted instance outside a fill calls CorrespondenceService.Fill while that
 * member is still NotLoaded, after flagging it for loading and logging the lazy load once. Writing
 * goes through VerifyIsEditable, then records Loaded during a fill, or Dirty when the member was
 * never loaded or gets a different value. Each associated entity is linked to its own sub-span and
 * made read-only. Association getters return a read-only placeholder instead of null, and
 * SetReadOnly cascades to every association that is set.
 */
using System; 

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Inherits from EntityBase.  Represents a Correspondence.
    /// </summary> 
    /// <seealso cref="EntityBase" />
    public abstract class CorrespondenceBase : EntityBase
    {

        #region Enums

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an Correspondence with default values.
        /// </summary>
        public CorrespondenceBase() : this(default(int))
        {
        }

        /// <summary>
        /// Initializes an Correspondence by identifier.
        /// </summary>
        public CorrespondenceBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Initializes an Correspondence by identifier and indicates whether to fully load.
        /// </summary>
        public CorrespondenceBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan correspondenceLoadSpan)
            : base(identifier)
        {
            // A span passed in is wrapped in a new CorrespondenceLoadSpan rather than stored by
            // reference, so this instance never holds the caller's object. Null gives a new span
            // built with false, which is the path both shorter constructors take.
            this.loadSpan = correspondenceLoadSpan == null
                ? new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan(false)
                : new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan(correspondenceLoadSpan);
        }
        
        #endregion

        #region Load Span

        /// <summary>
        /// Represents the member load states for this instance.
        /// </summary>
        public Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds a span with false if the field is ever null, so LoadSpan always hands
                // back an object. The getters' conditions depend on that before they touch the
                // field directly.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan(false);
                }
                return this.loadSpan;
            }
        }
        /// <summary>
        /// Besides the null guard above, only the constructor and SetLoadSpan assign this field.
        /// Getters reach it directly only after LoadSpan has run.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan loadSpan;
        #endregion

        #region Associations

        /// <summary>
        /// The eight association fields start null. They change through the setters, through the
        /// getters' placeholders, or through code with protected access. SetReadOnly skips any that
        /// are null.
        /// </summary>
        protected Incident incident;
        
        protected SupportRepresentative supportRepresentative;
        
        protected Customer customer;
        
        protected Problem problem;
        
        protected Change change;
        
        protected Purchase purchase;
        
        protected ServiceContract serviceContract;
        
        protected ConfigurationItem configurationItem;
        
        #endregion

        #region Getters and Setters

        /// <summary>
        /// Represents the sent.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.DateTime Sent
        {
            get
            {
                // Lazy loading applies only to a persisted instance that is not inside a fill and
                // whose Sent state is NotLoaded. A new instance simply returns the field, which is
                // DateTime.MinValue until set.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Sent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    // Load is set and the lazy load logged only on the first such read. Later
                    // reads while the state is still NotLoaded skip the log but still call Fill.
                    if (!this.LoadSpan.Sent.Load)
                    {
                        this.LogLazyLoad();
                        // The field is non-null here because the condition above went through
                        // LoadSpan.
                        this.loadSpan.Sent.Load = true;
                    }
                    // Fill receives the whole instance. The cast requires the runtime type to be
                    // Correspondence, otherwise it throws InvalidCastException.
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.sent;
            }
            set
            {
                // A non-editable or read-only instance throws InvalidOperationException here,
                // before any state or field is touched.
                this.VerifyIsEditable();
                System.DateTime asTypedValue = value;
                // Writes made during a fill become Loaded regardless of the previous value, so
                // populating from storage never marks a member Dirty.
                if (this.IsLoading)
                {
                    this.LoadSpan.Sent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Sent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.sent != asTypedValue)
                {
                    // Dirty is set when the member was never loaded, even for an equal value, or
                    // when the value differs. No branch returns a Dirty member to Loaded, so
                    // changing X to Y and back to X leaves Sent Dirty.
                    this.LoadSpan.Sent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.sent = asTypedValue;
            }
        }
        /// <summary>
        /// New instances report DateTime.MinValue until a value is set or filled.
        /// </summary>
        protected System.DateTime sent = System.DateTime.MinValue;

        /// <summary>
        /// Represents the subject.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.String Subject
        {
            get
            {
                // Like every member here, reading Subject can call Fill for the whole instance,
                // not only for the subject.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Subject.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Subject.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.subject;
            }
            set
            {
                this.VerifyIsEditable();
                // Null is stored as an empty string, and other text is trimmed before the
                // comparison. On a loaded instance holding "Hello", setting " Hello " compares
                // equal and leaves the state Loaded.
                System.String asTypedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading)
                {
                    this.LoadSpan.Subject.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.subject != asTypedValue)
                {
                    this.LoadSpan.Subject.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.subject = asTypedValue;
            }
        }
        protected System.String subject = string.Empty;

        /// <summary>
        /// Represents the priority.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.Byte Priority
        {
            get
            {
                // Reads of Priority follow the same lazy-load rule as Sent and Subject: no Fill
                // for new instances or during a fill.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Priority.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Priority.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.priority;
            }
            set
            {
                this.VerifyIsEditable();
                // The value is a byte, so only 0 to 255 can reach this setter, and the comparison
                // below is a plain numeric one.
                System.Byte asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.priority != asTypedValue)
                {
                    this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.priority = asTypedValue;
            }
        }
        /// <summary>
        /// Unlike the other scalars, this has no explicit initializer and starts at 0.
        /// </summary>
        protected byte priority;

        /// <summary>
        /// Represents the body.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.String Body
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Body.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Body.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Body.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.body;
            }
            set
            {
                this.VerifyIsEditable();
                // Trimming applies to the whole body, so leading and trailing spaces or blank
                // lines are dropped before storage and comparison. Inner whitespace is kept.
                System.String asTypedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading)
                {
                    this.LoadSpan.Body.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Body.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.body != asTypedValue)
                {
                    this.LoadSpan.Body.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.body = asTypedValue;
            }
        }
        /// <summary>
        /// Starts empty rather than null, and the setter never stores null.
        /// </summary>
        protected System.String body = string.Empty;

        /// <summary>
        /// Represents the from.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.String From
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.From.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.From.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.From.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.from;
            }
            set
            {
                this.VerifyIsEditable();
                // Same normalisation as Subject: null becomes "" and surrounding spaces are
                // removed, so a From value of "  a " is stored as "a".
                System.String asTypedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading)
                {
                    this.LoadSpan.From.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.From.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.from != asTypedValue)
                {
                    this.LoadSpan.From.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.from = asTypedValue;
            }
        }
        protected System.String from = string.Empty;

        /// <summary>
        /// Represents the guid.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual System.Guid Guid
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Guid.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Guid.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.guid;
            }
            set
            {
                this.VerifyIsEditable();
                // Guid is a value type, so no null handling is needed, and the comparison below
                // compares the full values.
                System.Guid asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.guid != asTypedValue)
                {
                    this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.guid = asTypedValue;
            }
        }
        protected System.Guid guid = System.Guid.Empty;

        /// <summary>
        /// Represents the type.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual CorrespondenceType Type
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Type.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Type.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                return this.type;
            }
            set
            {
                // The enum is not range-checked here, so any CorrespondenceType value, named or
                // not, is accepted and stored.
                this.VerifyIsEditable();
                CorrespondenceType asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.type != asTypedValue)
                {
                    this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.type = asTypedValue;
            }
        }
        /// <summary>
        /// Starts at (CorrespondenceType)(-1) rather than the enum's zero default. A Type that was
        /// never set or filled therefore holds -1, which the cast permits whether or not -1 is a
        /// named member.
        /// </summary>
        protected CorrespondenceType type = (CorrespondenceType)(-1);

        #endregion

        #region Getters and Setters (Associations)

        /// <summary>
        /// Represents the Incident for the Incident association.
        /// </summary>
        /// <seealso cref="Incident" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual Incident Incident
        {
            get
            {
                // Reading an association on a persisted instance can call Fill for the whole
                // correspondence, so getting Incident may populate far more than the incident.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Incident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Incident.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Incident.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A missing incident is replaced by a new, cached Incident, so this getter never
                // returns null. Code that needs to know whether an incident exists cannot test for
                // null.
                if (this.incident == null)
                {
                    this.incident = new Incident();
                    // Merge runs before SetLoadSpan, so state already in the placeholder's own
                    // span is merged into the Incident sub-span before the placeholder is switched
                    // over to that sub-span.
                    this.LoadSpan.Incident.Merge(incident.LoadSpan);
                    this.incident.SetLoadSpan(this.LoadSpan.Incident);
                    // The placeholder is made read-only, so it cannot be edited through this
                    // correspondence. Only an assignment through the setter replaces it.
                    this.incident.SetReadOnly();
                }
                return this.incident;
            }
            set
            {
                // VerifyIsEditable checks this correspondence, not the incident being assigned.
                VerifyIsEditable();
                Incident asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Incident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Incident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.incident != asTypedValue)
                {
                    // The != test is the Incident type's inequality. Unless that type overloads
                    // it, this compares references, so a different object holding equal data still
                    // marks the member Dirty.
                    this.LoadSpan.Incident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.incident = asTypedValue;

                // Assigning null clears the field and skips linking. The next read then builds a
                // placeholder.
                if (this.incident != null)
                {
                    // Merging is skipped when the assigned incident already holds this exact
                    // sub-span, for example when the same object is assigned twice, so a span is
                    // never merged into itself.
                    if (!object.ReferenceEquals(this.incident.LoadSpan, this.LoadSpan.Incident))
                    {
                        this.LoadSpan.Incident.Merge(this.incident.LoadSpan);
                        this.incident.SetLoadSpan(this.LoadSpan.Incident);
                    }
                    // Every assigned incident is made read-only, including one that was already
                    // linked.
                    this.incident.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the SupportRepresentative for the SupportRepresentative association.
        /// </summary>
        /// <seealso cref="SupportRepresentative" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual SupportRepresentative SupportRepresentative
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.SupportRepresentative.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.SupportRepresentative.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // Same placeholder rule as Incident: when the field is null, a new
                // SupportRepresentative is cached, linked to its sub-span and made read-only.
                if (this.supportRepresentative == null)
                {
                    this.supportRepresentative = new SupportRepresentative();
                    this.LoadSpan.SupportRepresentative.Merge(supportRepresentative.LoadSpan);
                    this.supportRepresentative.SetLoadSpan(this.LoadSpan.SupportRepresentative);
                    this.supportRepresentative.SetReadOnly();
                }
                return this.supportRepresentative;
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.SupportRepresentative.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.supportRepresentative != asTypedValue)
                {
                    // Dirty is set on first assignment of a never-loaded member, even when the
                    // value equals the current field.
                    this.LoadSpan.SupportRepresentative.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.supportRepresentative = asTypedValue;

                if (this.supportRepresentative != null)
                {
                    // A representative already holding this sub-span is not merged again.
                    if (!object.ReferenceEquals(this.supportRepresentative.LoadSpan, this.LoadSpan.SupportRepresentative))
                    {
                        this.LoadSpan.SupportRepresentative.Merge(this.supportRepresentative.LoadSpan);
                        this.supportRepresentative.SetLoadSpan(this.LoadSpan.SupportRepresentative);
                    }
                    // After any non-null assignment the representative is read-only, whether or
                    // not linking happened.
                    this.supportRepresentative.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the Customer for the Customer association.
        /// </summary>
        /// <seealso cref="Customer" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual Customer Customer
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Customer.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Customer.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A missing customer becomes a cached read-only placeholder, so two reads return
                // the same Customer object until the setter replaces it.
                if (this.customer == null)
                {
                    this.customer = new Customer();
                    this.LoadSpan.Customer.Merge(customer.LoadSpan);
                    this.customer.SetLoadSpan(this.LoadSpan.Customer);
                    this.customer.SetReadOnly();
                }
                return this.customer;
            }
            set
            {
                VerifyIsEditable();
                Customer asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.customer != asTypedValue)
                {
                    // Outside a fill, this marks the customer Dirty when it was never loaded or a
                    // different object is assigned.
                    this.LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.customer = asTypedValue;

                if (this.customer != null)
                {
                    // Merging and relinking happen only when the customer does not already share
                    // this sub-span.
                    if (!object.ReferenceEquals(this.customer.LoadSpan, this.LoadSpan.Customer))
                    {
                        this.LoadSpan.Customer.Merge(this.customer.LoadSpan);
                        this.customer.SetLoadSpan(this.LoadSpan.Customer);
                    }
                    this.customer.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the Problem for the Problem association.
        /// </summary>
        /// <seealso cref="Problem" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual Problem Problem
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Problem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Problem.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Problem.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // As with the other associations, a null problem is replaced by a read-only
                // placeholder tied to the Problem sub-span.
                if (this.problem == null)
                {
                    this.problem = new Problem();
                    this.LoadSpan.Problem.Merge(problem.LoadSpan);
                    this.problem.SetLoadSpan(this.LoadSpan.Problem);
                    this.problem.SetReadOnly();
                }
                return this.problem;
            }
            set
            {
                VerifyIsEditable();
                Problem asTypedValue = value;
                if (this.IsLoading)
                {
                    // Inside a fill the Problem state becomes Loaded even when the value assigned
                    // is null.
                    this.LoadSpan.Problem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Problem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.problem != asTypedValue)
                {
                    this.LoadSpan.Problem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.problem = asTypedValue;

                if (this.problem != null)
                {
                    // Repeat assignment of a problem already on this sub-span skips Merge and
                    // SetLoadSpan.
                    if (!object.ReferenceEquals(this.problem.LoadSpan, this.LoadSpan.Problem))
                    {
                        this.LoadSpan.Problem.Merge(this.problem.LoadSpan);
                        this.problem.SetLoadSpan(this.LoadSpan.Problem);
                    }
                    this.problem.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the Change for the Change association.
        /// </summary>
        /// <seealso cref="Change" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual Change Change
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Change.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Change.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A missing change becomes a cached, read-only Change placeholder, so callers
                // never receive null here.
                if (this.change == null)
                {
                    this.change = new Change();
                    this.LoadSpan.Change.Merge(change.LoadSpan);
                    this.change.SetLoadSpan(this.LoadSpan.Change);
                    this.change.SetReadOnly();
                }
                return this.change;
            }
            set
            {
                VerifyIsEditable();
                Change asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Change.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.change != asTypedValue)
                {
                    this.LoadSpan.Change.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.change = asTypedValue;

                // A null change skips linking and read-only marking, leaving the field null until
                // the next read.
                if (this.change != null)
                {
                    // Merging is skipped when the change already holds this sub-span.
                    if (!object.ReferenceEquals(this.change.LoadSpan, this.LoadSpan.Change))
                    {
                        this.LoadSpan.Change.Merge(this.change.LoadSpan);
                        this.change.SetLoadSpan(this.LoadSpan.Change);
                    }
                    this.change.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the Purchase for the Purchase association.
        /// </summary>
        /// <seealso cref="Purchase" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual Purchase Purchase
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.Purchase.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.Purchase.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.Purchase.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A null purchase is replaced by a read-only placeholder on the Purchase sub-span
                // and cached.
                if (this.purchase == null)
                {
                    this.purchase = new Purchase();
                    this.LoadSpan.Purchase.Merge(purchase.LoadSpan);
                    this.purchase.SetLoadSpan(this.LoadSpan.Purchase);
                    this.purchase.SetReadOnly();
                }
                return this.purchase;
            }
            set
            {
                VerifyIsEditable();
                Purchase asTypedValue = value;
                if (this.IsLoading)
                {
                    this.LoadSpan.Purchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Purchase.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.purchase != asTypedValue)
                {
                    // Dirty is set when the purchase was never loaded or a different object is
                    // assigned.
                    this.LoadSpan.Purchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.purchase = asTypedValue;

                if (this.purchase != null)
                {
                    // An assigned purchase that already shares this sub-span is left unlinked
                    // again and only made read-only.
                    if (!object.ReferenceEquals(this.purchase.LoadSpan, this.LoadSpan.Purchase))
                    {
                        this.LoadSpan.Purchase.Merge(this.purchase.LoadSpan);
                        this.purchase.SetLoadSpan(this.LoadSpan.Purchase);
                    }
                    this.purchase.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the ServiceContract for the ServiceContract association.
        /// </summary>
        /// <seealso cref="ServiceContract" />
        /// <exception cref="InvalidOperationException">
        ///   In a set operation, <see cref="IsEditable" /> is
        ///   false or the instance is read-only.
        /// </exception> 
        public virtual ServiceContract ServiceContract
        {
            get
            {
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!this.LoadSpan.ServiceContract.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.ServiceContract.Load = true;
                    }
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A null service contract is replaced by a read-only ServiceContract placeholder
                // on its sub-span.
                if (this.serviceContract == null)
                {
                    this.serviceContract = new ServiceContract();
                    this.LoadSpan.ServiceContract.Merge(serviceContract.LoadSpan);
                    this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
                    this.serviceContract.SetReadOnly();
                }
                return this.serviceContract;
            }
            set
            {
                VerifyIsEditable();
                ServiceContract asTypedValue = value;
                if (this.IsLoading)
                {
                    // During a fill the ServiceContract state becomes Loaded regardless of the
                    // value.
                    this.LoadSpan.ServiceContract.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.ServiceContract.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.serviceContract != asTypedValue)
                {
                    this.LoadSpan.ServiceContract.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.serviceContract = asTypedValue;

                if (this.serviceContract != null)
                {
                    // A service contract already on this sub-span is not merged again.
                    if (!object.ReferenceEquals(this.serviceContract.LoadSpan, this.LoadSpan.ServiceContract))
                    {
                        this.LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
                        this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
                    }
                    this.serviceContract.SetReadOnly();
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
                    Fenvolia.cSupport.Services.CorrespondenceService.Fill((Correspondence)this);
                }
                // A missing configuration item becomes a cached, read-only placeholder on the
                // ConfigurationItem sub-span.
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
                    // Outside a fill, a never-loaded state or a different object marks the
                    // configuration item Dirty.
                    this.LoadSpan.ConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.configurationItem = asTypedValue;

                if (this.configurationItem != null)
                {
                    // Merging is skipped when the configuration item already holds this sub-span.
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
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceLoadSpan loadSpan)
        {
            // Null is refused with ArgumentNullException so the field keeps a span. The span is
            // stored as given, unlike the constructor, which builds a new one.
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
            // The base is made read-only first, then each held association in field order. Null
            // fields are skipped, so, unlike the getters, this creates no placeholders.
            base.SetReadOnly();

            if (incident != null)
            {
                incident.SetReadOnly();
            }

            if (supportRepresentative != null)
            {
                supportRepresentative.SetReadOnly();
            }

            if (customer != null)
            {
                customer.SetReadOnly();
            }

            if (problem != null)
            {
                problem.SetReadOnly();
            }

            if (change != null)
            {
                change.SetReadOnly();
            }

            if (purchase != null)
            {
                purchase.SetReadOnly();
            }

            if (serviceContract != null)
            {
                serviceContract.SetReadOnly();
            }

            // ConfigurationItem is the last association cascaded. If its field is null it is
            // skipped like the others.
            if (configurationItem != null)
            {
                configurationItem.SetReadOnly();
            }
        }
        #endregion
    }
}
