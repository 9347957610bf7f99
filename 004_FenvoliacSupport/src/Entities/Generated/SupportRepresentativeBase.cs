/*
 * Represents a support representative whose members are filled lazily through
 * SupportRepresentativeService.Fill, with the load state of each member kept in a
 * SupportRepresentativeLoadSpan. Each getter checks that member's span state. If the entity is
 * neither new nor loading and the member is still Unloaded, it flags the member and calls Fill on
 * the whole entity, then returns the field. Each setter runs VerifyIsEditable and normalizes the
 * value. It then marks the member Loaded while the entity is loading, or Dirty when the member was
 * never loaded or the value changed. Related entities share sub-spans of this entity's span
 * through SetLoadSpan, and SetReadOnly passes read-only status on to the related objects that
 * already exist.
 */
namespace Fenvolia.cSupport.Entities.Generated {
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;

    /// <summary>
    /// The getters cast this to SupportRepresentative before calling Fill. A concrete instance must
    /// therefore be a SupportRepresentative or derive from it, or every lazy read throws
    /// InvalidCastException.
    /// </summary>
    public abstract class SupportRepresentativeBase : Fenvolia.cSupport.Entities.EntityBase {
        /// <summary>
        /// Starts as Guid.Empty until it is loaded or set. The Guid setter stores the value
        /// unchanged, because a value type needs no null handling or trimming.
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;

        /// <summary>
        /// String fields start as String.Empty, which is also what their setters store for null. An
        /// unloaded member and one assigned null therefore both read as an empty string.
        /// </summary>
        protected string firstName = String.Empty;

        protected string lastName = String.Empty;

        protected string emailAddress = String.Empty;

        protected string login = String.Empty;

        /// <summary>
        /// Held the same way as the other text fields: the Password setter trims the value before
        /// it is stored and compared.
        /// </summary>
        protected string password = String.Empty;

        protected string pagerAddress = String.Empty;

        protected string homeView = String.Empty;

        /// <summary>
        /// Bool fields default to false. On an existing entity, a false here only means the member
        /// has not been filled yet if its span state is still Unloaded.
        /// </summary>
        protected bool pendingDeletion;

        protected bool showConfigurationWizard;

        protected bool isAdministrator;

        protected bool isAvailableForRouting;

        protected bool isKnowledgeApprover;

        protected bool allowIncidentDataOverride;

        protected bool allowApproverOverride;

        protected bool enableTab;

        /// <summary>
        /// A short, so callers can only pass -32768 through 32767. The setter adds no range check
        /// of its own.
        /// </summary>
        protected short viewPageSize;

        protected string phone = String.Empty;

        protected bool isVendor;

        protected bool showConfigTab;

        protected bool useSilverlightCharts;

        protected bool allowMobileAccess;

        protected bool enableMobileStyles;

        /// <summary>
        /// An int with no range check in its setter, so zero and negative counts are stored as
        /// given.
        /// </summary>
        protected int mobileCustomFieldCount;

        protected bool showReportsTab;

        protected string timeZoneKey = String.Empty;

        protected string desktopCreateToolbarSettings = String.Empty;

        /// <summary>
        /// Starts as the enum value cast from -1 rather than the enum default of 0. An untouched
        /// field is therefore not the same as a member whose underlying value is 0.
        /// </summary>
        protected Fenvolia.cSupport.Entities.ToolbarMode toolbarMode = (Fenvolia.cSupport.Entities.ToolbarMode)(-1);

        protected Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations desktopCreateToolbarLocation = (Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations)(-1);

        /// <summary>
        /// Reference fields stay null until they are loaded or assigned. Their getters replace a
        /// null with an empty read-only placeholder, so the properties do not return null.
        /// </summary>
        protected Fenvolia.cSupport.Entities.NewDashboard defaultDashboard;

        protected Fenvolia.cSupport.Entities.SupportRepresentative firstRepToNotify;

        protected Fenvolia.cSupport.Entities.SupportRepresentative secondRepToNotify;

        protected Fenvolia.cSupport.Entities.Location location;

        protected Fenvolia.cSupport.Entities.Group defaultGroup;

        protected Fenvolia.cSupport.Entities.ConfigurationItem associatedConfigurationItem;

        protected Fenvolia.cSupport.Entities.UserAvatarImage avatarImage;

        //The load span of this domain object instance.
        private SupportRepresentativeLoadSpan loadSpan;

        ///<summary>Constructs a new instance of the <see cref="SupportRepresentativeBase"/> class.</summary>
        public SupportRepresentativeBase()
            : this(0) {
        }

        ///<summary>Constructs a new instance of the <see cref="SupportRepresentativeBase"/> class with the specified <paramref name="identifier"/>.</summary>
        public SupportRepresentativeBase(int identifier)
            : this(identifier, null) {
        }

        ///<summary>Constructs a new instance of the <see cref="SupportRepresentativeBase"/> class with the specified <paramref name="identifier"/> and load span.</summary>
        public SupportRepresentativeBase(int identifier, SupportRepresentativeLoadSpan supportRepresentativeLoadSpan)
            : base(identifier) {

            // A null argument means no members have been requested yet, so a fresh span is built
            // with the false argument. The LoadSpan getter makes the same choice whenever the
            // field is null.
            if (supportRepresentativeLoadSpan == null) {
                this.loadSpan = new SupportRepresentativeLoadSpan(false);
            }
            else {
                // The field gets a newly constructed span built from the caller's span. It never
                // holds the same span object that was passed in.
                this.loadSpan = new SupportRepresentativeLoadSpan(supportRepresentativeLoadSpan);
            }
        }

        ///<summary>Gets the <see cref="Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan"/> associated with this <see cref="SupportRepresentativeBase"/> instance.</summary>
        public SupportRepresentativeLoadSpan LoadSpan {
            get {
                // Creates a span on demand if the field is null. Every getter and setter can then
                // dereference LoadSpan without a null check of its own.
                if (this.loadSpan == null) {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        public virtual System.Guid Guid {
            get {
                // Three conditions gate the fetch. The entity must not be loading, so reads during
                // a load return the field as it stands. It must not be new, since nothing is
                // stored for it yet. And the member must still be Unloaded. Because &&
                // short-circuits, LoadSpan is only touched once the first two conditions hold.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.Guid.State == LoadSpanState.Unloaded)) {
                    // Load is the request flag on this member's span. The first lazy read of an
                    // unrequested member logs once and sets the flag. Later reads while the member
                    // stays Unloaded skip the log but still call Fill.
                    if (!this.LoadSpan.Guid.Load) {
                        this.LogLazyLoad();
                        // Writes through the field directly. Reading LoadSpan in the enclosing
                        // conditions has already created the span, so the field is not null here.
                        this.loadSpan.Guid.Load = true;
                    }
                    // Fill is given the whole entity and is not told which property asked; the
                    // only per-member signal is the Load flag set above. The field is returned
                    // whatever Fill did, and a member that is still Unloaded calls Fill again on
                    // the next read.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.guid;
            }
            set { 
                // Runs before any field or span change, so whatever VerifyIsEditable does on a
                // read-only entity happens while this member is still untouched.
                this.VerifyIsEditable();
                System.Guid coercedValue = value;

                // During a load the incoming value counts as stored data and is marked Loaded,
                // never Dirty, even if it differs from the current field.
                if (this.IsLoading) {
                    this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Marked Dirty if the member was never loaded or the value differs. Example: a
                    // never-loaded Guid set to Guid.Empty becomes Dirty although the field already
                    // held Guid.Empty. The same assignment after a load leaves the state as it
                    // was.
                    if ((this.LoadSpan.Guid.State == LoadSpanState.Unloaded) || (this.guid != coercedValue)) {
                        this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                    }
                }
                // The field is written in every branch; only the span state depends on loading and
                // on change.
                this.guid = coercedValue;
            }
        }

        public virtual string FirstName {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.FirstName.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.FirstName.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.FirstName.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.firstName;
            }
            set { 
                this.VerifyIsEditable();
                // Null becomes String.Empty, and any other value loses its leading and trailing
                // white space, so "  Ann " is stored as "Ann".
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.FirstName.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The check compares the trimmed value with ordinal, case-sensitive string
                    // equality. Example: with the field "Ann" and state Loaded, assigning " Ann"
                    // trims to "Ann", matches, and keeps Loaded. Assigning "ann" differs and marks
                    // the member Dirty.
                    if ((this.LoadSpan.FirstName.State == LoadSpanState.Unloaded) || (this.firstName != coercedValue)) {
                        this.LoadSpan.FirstName.SetState(LoadSpanState.Dirty);
                    }
                }
                // The stored text is already trimmed, so the getter returns the normalized form
                // rather than the caller's original string.
                this.firstName = coercedValue;
            }
        }

        public virtual string LastName {
            get {
                // Same gate as every other getter. Reading an unloaded last name on a new entity
                // skips Fill and returns whatever was assigned, or String.Empty.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.LastName.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.LastName.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.LastName.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.lastName;
            }
            set { 
                this.VerifyIsEditable();
                // Assigning null and assigning only white space both store String.Empty, and the
                // two cannot be told apart afterwards.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.LastName.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: a loaded empty last name assigned null coerces to String.Empty,
                    // equals the field, and stays Loaded.
                    if ((this.LoadSpan.LastName.State == LoadSpanState.Unloaded) || (this.lastName != coercedValue)) {
                        this.LoadSpan.LastName.SetState(LoadSpanState.Dirty);
                    }
                }
                this.lastName = coercedValue;
            }
        }

        public virtual string EmailAddress {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.EmailAddress.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.EmailAddress.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.EmailAddress.Load = true;
                    }
                    // As elsewhere, Fill runs even when the Load flag was already set earlier, as
                    // long as the member is still Unloaded.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.emailAddress;
            }
            set { 
                this.VerifyIsEditable();
                // Only trimming is applied; the text is not checked for any address format.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.EmailAddress.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The comparison happens after coercion. Assigning "  " to a loaded empty
                    // address is therefore no change and leaves the state alone.
                    if ((this.LoadSpan.EmailAddress.State == LoadSpanState.Unloaded) || (this.emailAddress != coercedValue)) {
                        this.LoadSpan.EmailAddress.SetState(LoadSpanState.Dirty);
                    }
                }
                this.emailAddress = coercedValue;
            }
        }

        public virtual string Login {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.Login.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.Login.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.Login.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.login;
            }
            set { 
                this.VerifyIsEditable();
                // Trim removes only leading and trailing white space, so a value like "a b" keeps
                // its inner space.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Login.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Login comparison is case-sensitive, so changing only letter case marks the
                    // member Dirty.
                    if ((this.LoadSpan.Login.State == LoadSpanState.Unloaded) || (this.login != coercedValue)) {
                        this.LoadSpan.Login.SetState(LoadSpanState.Dirty);
                    }
                }
                this.login = coercedValue;
            }
        }

        public virtual string Password {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.Password.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.Password.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.Password.Load = true;
                    }
                    // A read of the password on an existing, not yet loaded entity takes the same
                    // Fill path as any other member.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.password;
            }
            set { 
                this.VerifyIsEditable();
                // Handled like the other text members: null becomes empty, and surrounding white
                // space is removed before the value is compared and stored.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Password.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Because the trimmed value is compared, re-entering the current password with
                    // extra spaces around it is not a change.
                    if ((this.LoadSpan.Password.State == LoadSpanState.Unloaded) || (this.password != coercedValue)) {
                        this.LoadSpan.Password.SetState(LoadSpanState.Dirty);
                    }
                }
                this.password = coercedValue;
            }
        }

        public virtual string PagerAddress {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.PagerAddress.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.PagerAddress.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PagerAddress.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.pagerAddress;
            }
            set { 
                this.VerifyIsEditable();
                // Null and white-space-only input both collapse to String.Empty.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.PagerAddress.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.PagerAddress.State == LoadSpanState.Unloaded) || (this.pagerAddress != coercedValue)) {
                        // Example: if the member was never loaded, even assigning the same text it
                        // already holds marks it Dirty.
                        this.LoadSpan.PagerAddress.SetState(LoadSpanState.Dirty);
                    }
                }
                this.pagerAddress = coercedValue;
            }
        }

        public virtual string HomeView {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.HomeView.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.HomeView.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.HomeView.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // Returns the field after any Fill; on a new entity this is the assigned value or
                // String.Empty.
                return this.homeView;
            }
            set { 
                this.VerifyIsEditable();
                // The value is trimmed but not checked; any text is accepted as the home view.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.HomeView.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Dirty is only set here, never cleared. A value changed and then changed back
                    // stays Dirty.
                    if ((this.LoadSpan.HomeView.State == LoadSpanState.Unloaded) || (this.homeView != coercedValue)) {
                        this.LoadSpan.HomeView.SetState(LoadSpanState.Dirty);
                    }
                }
                this.homeView = coercedValue;
            }
        }

        public virtual bool PendingDeletion {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.PendingDeletion.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PendingDeletion.Load = true;
                    }
                    // Every boolean member shares this fill path; reading one flag of an unloaded
                    // entity calls Fill for the whole entity.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.pendingDeletion;
            }
            set { 
                this.VerifyIsEditable();
                // Booleans need no coercion, so the value is used as given.
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: with the member loaded as false, assigning false changes nothing,
                    // while assigning true marks it Dirty.
                    if ((this.LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded) || (this.pendingDeletion != coercedValue)) {
                        this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                    }
                }
                // Stored after the state update, so the span reflects the assignment before the
                // field does.
                this.pendingDeletion = coercedValue;
            }
        }

        public virtual bool ShowConfigurationWizard {
            get {
                // For a new entity the whole gate is skipped, so the flag reads false until it is
                // assigned.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.ShowConfigurationWizard.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.ShowConfigurationWizard.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ShowConfigurationWizard.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // Returns the field whether or not Fill changed it.
                return this.showConfigurationWizard;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ShowConfigurationWizard.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.ShowConfigurationWizard.State == LoadSpanState.Unloaded) || (this.showConfigurationWizard != coercedValue)) {
                        // A never-loaded flag is marked Dirty on its first assignment outside a
                        // load, even when the value given equals the default false.
                        this.LoadSpan.ShowConfigurationWizard.SetState(LoadSpanState.Dirty);
                    }
                }
                this.showConfigurationWizard = coercedValue;
            }
        }

        public virtual bool IsAdministrator {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.IsAdministrator.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.IsAdministrator.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.IsAdministrator.Load = true;
                    }
                    // An administrator flag read on an existing, not yet loaded entity triggers
                    // the same entity-wide Fill as any other member.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.isAdministrator;
            }
            set { 
                this.VerifyIsEditable();
                // Stored as given; the setter itself performs no further check on who may set the
                // flag.
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.IsAdministrator.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.IsAdministrator.State == LoadSpanState.Unloaded) || (this.isAdministrator != coercedValue)) {
                        // Dirty is set only when the member is not being loaded and either was
                        // never loaded or changes value.
                        this.LoadSpan.IsAdministrator.SetState(LoadSpanState.Dirty);
                    }
                }
                this.isAdministrator = coercedValue;
            }
        }

        public virtual bool IsAvailableForRouting {
            get {
                // IsLoading is tested first, so a read made while the entity is being loaded never
                // reaches the span.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.IsAvailableForRouting.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.IsAvailableForRouting.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.IsAvailableForRouting.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.isAvailableForRouting;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    // While loading, the member becomes Loaded whatever the value, so a later
                    // equal assignment leaves it unchanged.
                    this.LoadSpan.IsAvailableForRouting.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.IsAvailableForRouting.State == LoadSpanState.Unloaded) || (this.isAvailableForRouting != coercedValue)) {
                        this.LoadSpan.IsAvailableForRouting.SetState(LoadSpanState.Dirty);
                    }
                }
                this.isAvailableForRouting = coercedValue;
            }
        }

        public virtual bool IsKnowledgeApprover {
            get {
                // The member's span state decides whether Fill runs, not the field's value: a
                // stored false and an unfetched false look the same in the field.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.IsKnowledgeApprover.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.IsKnowledgeApprover.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.IsKnowledgeApprover.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.isKnowledgeApprover;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.IsKnowledgeApprover.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The Unloaded test comes first, so setting a never-loaded flag always marks
                    // it Dirty, even to false.
                    if ((this.LoadSpan.IsKnowledgeApprover.State == LoadSpanState.Unloaded) || (this.isKnowledgeApprover != coercedValue)) {
                        this.LoadSpan.IsKnowledgeApprover.SetState(LoadSpanState.Dirty);
                    }
                }
                this.isKnowledgeApprover = coercedValue;
            }
        }

        public virtual bool AllowIncidentDataOverride {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.AllowIncidentDataOverride.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.AllowIncidentDataOverride.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.AllowIncidentDataOverride.Load = true;
                    }
                    // Reached only for a member still Unloaded; once Fill marks it otherwise,
                    // later reads return the field directly.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.allowIncidentDataOverride;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                // IsLoading only decides which state is recorded; the value is stored the same way
                // in both branches.
                if (this.IsLoading) {
                    this.LoadSpan.AllowIncidentDataOverride.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.AllowIncidentDataOverride.State == LoadSpanState.Unloaded) || (this.allowIncidentDataOverride != coercedValue)) {
                        this.LoadSpan.AllowIncidentDataOverride.SetState(LoadSpanState.Dirty);
                    }
                }
                this.allowIncidentDataOverride = coercedValue;
            }
        }

        public virtual bool AllowApproverOverride {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.AllowApproverOverride.State == LoadSpanState.Unloaded)) {
                    // The first such read logs through LogLazyLoad; repeated reads while still
                    // Unloaded do not log again.
                    if (!this.LoadSpan.AllowApproverOverride.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.AllowApproverOverride.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.allowApproverOverride;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowApproverOverride.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: loaded true, assign true, stays Loaded; assign false, becomes
                    // Dirty.
                    if ((this.LoadSpan.AllowApproverOverride.State == LoadSpanState.Unloaded) || (this.allowApproverOverride != coercedValue)) {
                        this.LoadSpan.AllowApproverOverride.SetState(LoadSpanState.Dirty);
                    }
                }
                this.allowApproverOverride = coercedValue;
            }
        }

        public virtual bool EnableTab {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.EnableTab.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.EnableTab.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.EnableTab.Load = true;
                    }
                    // The same Fill call serves every member; it receives only the entity.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.enableTab;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.EnableTab.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: with EnableTab loaded as true, assigning true twice in a row leaves
                    // it Loaded both times.
                    if ((this.LoadSpan.EnableTab.State == LoadSpanState.Unloaded) || (this.enableTab != coercedValue)) {
                        this.LoadSpan.EnableTab.SetState(LoadSpanState.Dirty);
                    }
                }
                this.enableTab = coercedValue;
            }
        }

        public virtual short ViewPageSize {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.ViewPageSize.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.ViewPageSize.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ViewPageSize.Load = true;
                    }
                    // The page size is returned as filled; there is no default other than the
                    // field's zero.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.viewPageSize;
            }
            set { 
                this.VerifyIsEditable();
                // No bounds are applied, so zero or negative page sizes are stored as given.
                short coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ViewPageSize.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The comparison is numeric. Example: loaded 25, set 25 stays Loaded; set 50
                    // becomes Dirty.
                    if ((this.LoadSpan.ViewPageSize.State == LoadSpanState.Unloaded) || (this.viewPageSize != coercedValue)) {
                        this.LoadSpan.ViewPageSize.SetState(LoadSpanState.Dirty);
                    }
                }
                this.viewPageSize = coercedValue;
            }
        }

        public virtual string Phone {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.Phone.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.Phone.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.Phone.Load = true;
                    }
                    // Same lazy path as the other text members; on a new entity this returns the
                    // assigned text or String.Empty.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.phone;
            }
            set { 
                this.VerifyIsEditable();
                // Only trimmed; separators and inner spaces are kept, so " 12 34 " is stored as
                // "12 34".
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Phone.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Compared after trimming, so surrounding white space alone is never a change.
                    if ((this.LoadSpan.Phone.State == LoadSpanState.Unloaded) || (this.phone != coercedValue)) {
                        this.LoadSpan.Phone.SetState(LoadSpanState.Dirty);
                    }
                }
                this.phone = coercedValue;
            }
        }

        public virtual bool IsVendor {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.IsVendor.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.IsVendor.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.IsVendor.Load = true;
                    }
                    // Reads on an existing entity whose vendor flag is still Unloaded call Fill
                    // before returning.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.isVendor;
            }
            set { 
                this.VerifyIsEditable();
                // Used as given; the setter applies no link to any other member.
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.IsVendor.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.IsVendor.State == LoadSpanState.Unloaded) || (this.isVendor != coercedValue)) {
                        this.LoadSpan.IsVendor.SetState(LoadSpanState.Dirty);
                    }
                }
                this.isVendor = coercedValue;
            }
        }

        public virtual bool ShowConfigTab {
            get {
                // The gate reads LoadSpan only after IsLoading and IsNew are false, so new
                // entities never create a span through this getter.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.ShowConfigTab.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.ShowConfigTab.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ShowConfigTab.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.showConfigTab;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ShowConfigTab.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.ShowConfigTab.State == LoadSpanState.Unloaded) || (this.showConfigTab != coercedValue)) {
                        // Dirty marks this member alone; other members' states are untouched by
                        // this assignment.
                        this.LoadSpan.ShowConfigTab.SetState(LoadSpanState.Dirty);
                    }
                }
                this.showConfigTab = coercedValue;
            }
        }

        public virtual bool UseSilverlightCharts {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.UseSilverlightCharts.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.UseSilverlightCharts.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.UseSilverlightCharts.Load = true;
                    }
                    // The cast in the Fill call requires the runtime type to be
                    // SupportRepresentative.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.useSilverlightCharts;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.UseSilverlightCharts.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.UseSilverlightCharts.State == LoadSpanState.Unloaded) || (this.useSilverlightCharts != coercedValue)) {
                        // Example: never loaded and assigned false, the member becomes Dirty
                        // although the field was already false.
                        this.LoadSpan.UseSilverlightCharts.SetState(LoadSpanState.Dirty);
                    }
                }
                this.useSilverlightCharts = coercedValue;
            }
        }

        public virtual bool AllowMobileAccess {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.AllowMobileAccess.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.AllowMobileAccess.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.AllowMobileAccess.Load = true;
                    }
                    // Reached only for existing entities outside a load whose member is still
                    // Unloaded.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.allowMobileAccess;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    // During a load the value is recorded as Loaded without comparing it to the
                    // current field.
                    this.LoadSpan.AllowMobileAccess.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.AllowMobileAccess.State == LoadSpanState.Unloaded) || (this.allowMobileAccess != coercedValue)) {
                        this.LoadSpan.AllowMobileAccess.SetState(LoadSpanState.Dirty);
                    }
                }
                this.allowMobileAccess = coercedValue;
            }
        }

        public virtual bool EnableMobileStyles {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.EnableMobileStyles.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.EnableMobileStyles.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.EnableMobileStyles.Load = true;
                    }
                    // Fill runs again on each read until the member leaves the Unloaded state.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.enableMobileStyles;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.EnableMobileStyles.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.EnableMobileStyles.State == LoadSpanState.Unloaded) || (this.enableMobileStyles != coercedValue)) {
                        // A change against a loaded value marks the member Dirty; an equal value
                        // leaves the state as it was.
                        this.LoadSpan.EnableMobileStyles.SetState(LoadSpanState.Dirty);
                    }
                }
                this.enableMobileStyles = coercedValue;
            }
        }

        public virtual int MobileCustomFieldCount {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.MobileCustomFieldCount.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.MobileCustomFieldCount.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.MobileCustomFieldCount.Load = true;
                    }
                    // The count comes back from Fill without adjustment; before a fill on a new
                    // entity it reads 0.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.mobileCustomFieldCount;
            }
            set { 
                this.VerifyIsEditable();
                // No range check: a negative count is stored as given.
                int coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.MobileCustomFieldCount.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: loaded 3, assigning -1 stores -1 and marks the member Dirty;
                    // assigning 3 again leaves it Loaded.
                    if ((this.LoadSpan.MobileCustomFieldCount.State == LoadSpanState.Unloaded) || (this.mobileCustomFieldCount != coercedValue)) {
                        this.LoadSpan.MobileCustomFieldCount.SetState(LoadSpanState.Dirty);
                    }
                }
                this.mobileCustomFieldCount = coercedValue;
            }
        }

        public virtual bool ShowReportsTab {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.ShowReportsTab.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.ShowReportsTab.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ShowReportsTab.Load = true;
                    }
                    // Same entity-wide Fill as the other flags; this getter adds nothing of its
                    // own.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.showReportsTab;
            }
            set { 
                this.VerifyIsEditable();
                bool coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ShowReportsTab.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.ShowReportsTab.State == LoadSpanState.Unloaded) || (this.showReportsTab != coercedValue)) {
                        this.LoadSpan.ShowReportsTab.SetState(LoadSpanState.Dirty);
                    }
                }
                // Stored in every branch, including while the entity is loading.
                this.showReportsTab = coercedValue;
            }
        }

        public virtual string TimeZoneKey {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.TimeZoneKey.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.TimeZoneKey.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.TimeZoneKey.Load = true;
                    }
                    // Fill is called for an existing, unloaded key; a new entity returns the
                    // assigned key or String.Empty.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.timeZoneKey;
            }
            set { 
                this.VerifyIsEditable();
                // The key is trimmed but not checked against any list of time zones; any text is
                // stored.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.TimeZoneKey.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.TimeZoneKey.State == LoadSpanState.Unloaded) || (this.timeZoneKey != coercedValue)) {
                        // Keys that differ only in letter case compare unequal and mark the member
                        // Dirty.
                        this.LoadSpan.TimeZoneKey.SetState(LoadSpanState.Dirty);
                    }
                }
                this.timeZoneKey = coercedValue;
            }
        }

        public virtual string DesktopCreateToolbarSettings {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.DesktopCreateToolbarSettings.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.DesktopCreateToolbarSettings.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.DesktopCreateToolbarSettings.Load = true;
                    }
                    // The settings text is fetched with the rest of the entity through the one
                    // Fill call.
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                return this.desktopCreateToolbarSettings;
            }
            set { 
                this.VerifyIsEditable();
                // The settings are trimmed as a single string; only leading and trailing white
                // space is removed, and the inner content is stored as given.
                string coercedValue = value == null ? String.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.DesktopCreateToolbarSettings.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.DesktopCreateToolbarSettings.State == LoadSpanState.Unloaded) || (this.desktopCreateToolbarSettings != coercedValue)) {
                        this.LoadSpan.DesktopCreateToolbarSettings.SetState(LoadSpanState.Dirty);
                    }
                }
                this.desktopCreateToolbarSettings = coercedValue;
            }
        }

        public virtual Fenvolia.cSupport.Entities.ToolbarMode ToolbarMode {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.ToolbarMode.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.ToolbarMode.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ToolbarMode.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // On a new entity that was never assigned, this returns the value cast from -1
                // that the field starts with.
                return this.toolbarMode;
            }
            set { 
                this.VerifyIsEditable();
                // Stored as given. C# allows any underlying integer cast to an enum, so no
                // membership check happens here.
                Fenvolia.cSupport.Entities.ToolbarMode coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ToolbarMode.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Enum equality compares underlying values, so assigning the current value to
                    // a loaded member changes nothing.
                    if ((this.LoadSpan.ToolbarMode.State == LoadSpanState.Unloaded) || (this.toolbarMode != coercedValue)) {
                        this.LoadSpan.ToolbarMode.SetState(LoadSpanState.Dirty);
                    }
                }
                this.toolbarMode = coercedValue;
            }
        }

        public virtual Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations DesktopCreateToolbarLocation {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.DesktopCreateToolbarLocation.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.DesktopCreateToolbarLocation.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.DesktopCreateToolbarLocation.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // On a new entity that was never assigned, this returns the value cast from -1 set
                // on the field.
                return this.desktopCreateToolbarLocation;
            }
            set { 
                this.VerifyIsEditable();
                // As with ToolbarMode, any value of the enum type, named or not, is accepted.
                Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.DesktopCreateToolbarLocation.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.DesktopCreateToolbarLocation.State == LoadSpanState.Unloaded) || (this.desktopCreateToolbarLocation != coercedValue)) {
                        this.LoadSpan.DesktopCreateToolbarLocation.SetState(LoadSpanState.Dirty);
                    }
                }
                this.desktopCreateToolbarLocation = coercedValue;
            }
        }

        public virtual Fenvolia.cSupport.Entities.NewDashboard DefaultDashboard {
            get {
                // The fetch gate matches the scalar members. The reference getters differ only in
                // the placeholder step that follows it.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.DefaultDashboard.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.DefaultDashboard.Load) {
                        this.LogLazyLoad();
                        // Here the flag is set through the LoadSpan property rather than the
                        // field. Both reach the same span once LoadSpan has been read.
                        this.LoadSpan.DefaultDashboard.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // If the field is still null after any Fill, an empty NewDashboard is created, so
                // the getter never returns null. This also happens for a new entity, or for a
                // member already Loaded with no dashboard.
                if (this.defaultDashboard == null) {
                    this.defaultDashboard = new Fenvolia.cSupport.Entities.NewDashboard();
                    // Merge on this entity's sub-span, with the placeholder's span as argument,
                    // comes before the placeholder is switched to use that sub-span. Afterwards
                    // both objects refer to one span. Reversing the order would pass the sub-span
                    // to its own Merge.
                    this.LoadSpan.DefaultDashboard.Merge(this.defaultDashboard.LoadSpan);
                    this.defaultDashboard.SetLoadSpan(this.LoadSpan.DefaultDashboard);
                    // The placeholder is marked read-only, the same as any dashboard assigned
                    // through the setter.
                    this.defaultDashboard.SetReadOnly();
                }
                return this.defaultDashboard;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.NewDashboard coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.DefaultDashboard.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Casting both sides to object forces a reference comparison. A different
                    // instance with equal contents still marks the member Dirty, while reassigning
                    // the same instance does not.
                    if ((this.LoadSpan.DefaultDashboard.State == LoadSpanState.Unloaded) || ((object)this.defaultDashboard != (object)coercedValue)) {
                        this.LoadSpan.DefaultDashboard.SetState(LoadSpanState.Dirty);
                    }
                }
                // Null is accepted and stored. Because the state was just set or was already not
                // Unloaded, the next read skips Fill and returns a new placeholder instead of
                // null.
                this.defaultDashboard = coercedValue;
                if (this.defaultDashboard != null) {
                    // Only a dashboard whose span is not already this entity's sub-span is merged
                    // and re-pointed. Re-assigning an attached dashboard therefore does not merge
                    // the sub-span with itself.
                    if ((object)this.defaultDashboard.LoadSpan != (object)this.LoadSpan.DefaultDashboard) {
                        this.LoadSpan.DefaultDashboard.Merge(this.defaultDashboard.LoadSpan);
                        this.defaultDashboard.SetLoadSpan(this.LoadSpan.DefaultDashboard);
                    }
                    // Attached or not, a non-null assigned dashboard is marked read-only.
                    this.defaultDashboard.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// The related object is itself a SupportRepresentative, so it carries its own lazy
        /// getters. Reading its members can call Fill on the nested object, using the sub-span it
        /// shares with this entity.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.SupportRepresentative FirstRepToNotify {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.FirstRepToNotify.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.FirstRepToNotify.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.FirstRepToNotify.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // Example: on a new entity that was never assigned, the first read creates an
                // empty representative. Each later read returns that same placeholder, since the
                // field is no longer null.
                if (this.firstRepToNotify == null) {
                    this.firstRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    // Merge runs before SetLoadSpan, while the placeholder still has its own span
                    // from its constructor.
                    this.LoadSpan.FirstRepToNotify.Merge(this.firstRepToNotify.LoadSpan);
                    this.firstRepToNotify.SetLoadSpan(this.LoadSpan.FirstRepToNotify);
                    this.firstRepToNotify.SetReadOnly();
                }
                return this.firstRepToNotify;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.SupportRepresentative coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.FirstRepToNotify.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The check compares references, not identifiers: two distinct objects for the
                    // same representative count as a change.
                    if ((this.LoadSpan.FirstRepToNotify.State == LoadSpanState.Unloaded) || ((object)this.firstRepToNotify != (object)coercedValue)) {
                        this.LoadSpan.FirstRepToNotify.SetState(LoadSpanState.Dirty);
                    }
                }
                this.firstRepToNotify = coercedValue;
                if (this.firstRepToNotify != null) {
                    if ((object)this.firstRepToNotify.LoadSpan != (object)this.LoadSpan.FirstRepToNotify) {
                        // After re-pointing, the assigned representative shares this entity's
                        // FirstRepToNotify sub-span. Load flags or state changes made through it
                        // land in that shared span.
                        this.LoadSpan.FirstRepToNotify.Merge(this.firstRepToNotify.LoadSpan);
                        this.firstRepToNotify.SetLoadSpan(this.LoadSpan.FirstRepToNotify);
                    }
                    // Marked read-only even if it arrived editable, so a representative held here
                    // is read-only.
                    this.firstRepToNotify.SetReadOnly();
                }
            }
        }

        public virtual Fenvolia.cSupport.Entities.SupportRepresentative SecondRepToNotify {
            get {
                // Independent of FirstRepToNotify: each has its own sub-span, so loading one does
                // not mark the other as loaded.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.SecondRepToNotify.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.SecondRepToNotify.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.SecondRepToNotify.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                if (this.secondRepToNotify == null) {
                    // A separate placeholder instance from the one FirstRepToNotify creates, tied
                    // to the SecondRepToNotify sub-span.
                    this.secondRepToNotify = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    this.LoadSpan.SecondRepToNotify.Merge(this.secondRepToNotify.LoadSpan);
                    this.secondRepToNotify.SetLoadSpan(this.LoadSpan.SecondRepToNotify);
                    this.secondRepToNotify.SetReadOnly();
                }
                return this.secondRepToNotify;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.SupportRepresentative coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.SecondRepToNotify.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Example: assigning the object already held while the member is Loaded leaves
                    // the state unchanged; assigning null when the field held an object marks it
                    // Dirty.
                    if ((this.LoadSpan.SecondRepToNotify.State == LoadSpanState.Unloaded) || ((object)this.secondRepToNotify != (object)coercedValue)) {
                        this.LoadSpan.SecondRepToNotify.SetState(LoadSpanState.Dirty);
                    }
                }
                this.secondRepToNotify = coercedValue;
                if (this.secondRepToNotify != null) {
                    // The same object cannot share two sub-spans. Assigning one instance to both
                    // notify members re-points it each time, and it keeps the span of the last
                    // member it was assigned to.
                    if ((object)this.secondRepToNotify.LoadSpan != (object)this.LoadSpan.SecondRepToNotify) {
                        this.LoadSpan.SecondRepToNotify.Merge(this.secondRepToNotify.LoadSpan);
                        this.secondRepToNotify.SetLoadSpan(this.LoadSpan.SecondRepToNotify);
                    }
                    this.secondRepToNotify.SetReadOnly();
                }
            }
        }

        public virtual Fenvolia.cSupport.Entities.Location Location {
            get {
                // Reads of an unloaded location on an existing entity call Fill before the
                // placeholder check.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.Location.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.Location.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.Location.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                if (this.location == null) {
                    // An empty Location stands in when none was filled or assigned; the caller
                    // cannot tell it from a real location by null.
                    this.location = new Fenvolia.cSupport.Entities.Location();
                    this.LoadSpan.Location.Merge(this.location.LoadSpan);
                    this.location.SetLoadSpan(this.LoadSpan.Location);
                    this.location.SetReadOnly();
                }
                return this.location;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.Location coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.Location.SetState(LoadSpanState.Loaded);
                }
                else {
                    // Reference comparison: a separately built Location equal in content to the
                    // current one still marks the member Dirty.
                    if ((this.LoadSpan.Location.State == LoadSpanState.Unloaded) || ((object)this.location != (object)coercedValue)) {
                        this.LoadSpan.Location.SetState(LoadSpanState.Dirty);
                    }
                }
                this.location = coercedValue;
                if (this.location != null) {
                    if ((object)this.location.LoadSpan != (object)this.LoadSpan.Location) {
                        // The assigned location's span is merged into the sub-span and then
                        // replaced by it, tying the two objects together.
                        this.LoadSpan.Location.Merge(this.location.LoadSpan);
                        this.location.SetLoadSpan(this.LoadSpan.Location);
                    }
                    this.location.SetReadOnly();
                }
            }
        }

        public virtual Fenvolia.cSupport.Entities.Group DefaultGroup {
            get {
                // Same gate and single Fill call as the other members.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.DefaultGroup.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.DefaultGroup.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.DefaultGroup.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                if (this.defaultGroup == null) {
                    // The empty placeholder group is made read-only right after being linked to
                    // the DefaultGroup sub-span.
                    this.defaultGroup = new Fenvolia.cSupport.Entities.Group();
                    this.LoadSpan.DefaultGroup.Merge(this.defaultGroup.LoadSpan);
                    this.defaultGroup.SetLoadSpan(this.LoadSpan.DefaultGroup);
                    this.defaultGroup.SetReadOnly();
                }
                return this.defaultGroup;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.Group coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.DefaultGroup.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.DefaultGroup.State == LoadSpanState.Unloaded) || ((object)this.defaultGroup != (object)coercedValue)) {
                        // Setting null on a member that was never loaded marks it Dirty; during a
                        // load it is marked Loaded instead.
                        this.LoadSpan.DefaultGroup.SetState(LoadSpanState.Dirty);
                    }
                }
                this.defaultGroup = coercedValue;
                if (this.defaultGroup != null) {
                    if ((object)this.defaultGroup.LoadSpan != (object)this.LoadSpan.DefaultGroup) {
                        this.LoadSpan.DefaultGroup.Merge(this.defaultGroup.LoadSpan);
                        this.defaultGroup.SetLoadSpan(this.LoadSpan.DefaultGroup);
                    }
                    // A non-null group stays read-only from here on, as far as this setter is
                    // concerned.
                    this.defaultGroup.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// This is the only member in the class that carries the Auditable attribute; the
        /// attribute's arguments are passed to it as given.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Configuration Item", false, false, 5)]
        public virtual Fenvolia.cSupport.Entities.ConfigurationItem AssociatedConfigurationItem {
            get {
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.AssociatedConfigurationItem.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.AssociatedConfigurationItem.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                // As with the other references, a null after the fetch is replaced with an empty,
                // read-only ConfigurationItem.
                if (this.associatedConfigurationItem == null) {
                    this.associatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
                    this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
                    this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    this.associatedConfigurationItem.SetReadOnly();
                }
                return this.associatedConfigurationItem;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.ConfigurationItem coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Loaded);
                }
                else {
                    // The check compares object references, so a change of instance marks the
                    // member Dirty even if both describe the same item.
                    if ((this.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Unloaded) || ((object)this.associatedConfigurationItem != (object)coercedValue)) {
                        this.LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Dirty);
                    }
                }
                this.associatedConfigurationItem = coercedValue;
                if (this.associatedConfigurationItem != null) {
                    if ((object)this.associatedConfigurationItem.LoadSpan != (object)this.LoadSpan.AssociatedConfigurationItem) {
                        // Merging before SetLoadSpan keeps the merge call between two distinct
                        // span objects.
                        this.LoadSpan.AssociatedConfigurationItem.Merge(this.associatedConfigurationItem.LoadSpan);
                        this.associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    }
                    this.associatedConfigurationItem.SetReadOnly();
                }
            }
        }

        public virtual Fenvolia.cSupport.Entities.UserAvatarImage AvatarImage {
            get {
                // Reading an existing entity's unloaded avatar triggers the same entity-wide Fill
                // as any text or flag member.
                if ((!this.IsLoading) && (!this.IsNew) && (this.LoadSpan.AvatarImage.State == LoadSpanState.Unloaded)) {
                    if (!this.LoadSpan.AvatarImage.Load) {
                        this.LogLazyLoad();
                        this.LoadSpan.AvatarImage.Load = true;
                    }
                    Fenvolia.cSupport.Services.SupportRepresentativeService.Fill((Fenvolia.cSupport.Entities.SupportRepresentative)(this));
                }
                if (this.avatarImage == null) {
                    // Empty image placeholder, linked to the AvatarImage sub-span and made
                    // read-only.
                    this.avatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage();
                    this.LoadSpan.AvatarImage.Merge(this.avatarImage.LoadSpan);
                    this.avatarImage.SetLoadSpan(this.LoadSpan.AvatarImage);
                    this.avatarImage.SetReadOnly();
                }
                return this.avatarImage;
            }
            set { 
                this.VerifyIsEditable();
                Fenvolia.cSupport.Entities.UserAvatarImage coercedValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AvatarImage.SetState(LoadSpanState.Loaded);
                }
                else {
                    if ((this.LoadSpan.AvatarImage.State == LoadSpanState.Unloaded) || ((object)this.avatarImage != (object)coercedValue)) {
                        // Example: with the member Loaded and the field null, assigning null
                        // leaves the state Loaded; assigning an image marks it Dirty.
                        this.LoadSpan.AvatarImage.SetState(LoadSpanState.Dirty);
                    }
                }
                this.avatarImage = coercedValue;
                if (this.avatarImage != null) {
                    // The span check skips the merge when the image already uses this entity's
                    // sub-span, for example when the value came from this getter.
                    if ((object)this.avatarImage.LoadSpan != (object)this.LoadSpan.AvatarImage) {
                        this.LoadSpan.AvatarImage.Merge(this.avatarImage.LoadSpan);
                        this.avatarImage.SetLoadSpan(this.LoadSpan.AvatarImage);
                    }
                    this.avatarImage.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Called by a parent's reference properties so that the related entity and the parent's
        /// sub-span are one object.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan loadSpan) {
            if (loadSpan == null) {
                // Null is rejected before the field changes, so a failed call leaves the current
                // span in place.
                throw new System.ArgumentNullException("loadSpan");
            }
            // No merge happens here; the caller merges first. State kept only in the old span is
            // no longer reachable through this entity.
            this.loadSpan = loadSpan;
        }

        internal override void SetReadOnly() {
            // The base marks this entity first, then each related object that already exists is
            // marked as well.
            base.SetReadOnly();
            // Fields are read directly rather than through the properties. Making the entity
            // read-only never starts a lazy load or creates placeholders, and any object created
            // later is made read-only by its own getter or setter.
            if (this.defaultDashboard != null) {
                this.defaultDashboard.SetReadOnly();
            }
            if (this.firstRepToNotify != null) {
                this.firstRepToNotify.SetReadOnly();
            }
            // Each reference is checked for null on its own, so some related objects may be marked
            // while others do not exist yet.
            if (this.secondRepToNotify != null) {
                this.secondRepToNotify.SetReadOnly();
            }
            if (this.location != null) {
                this.location.SetReadOnly();
            }
            if (this.defaultGroup != null) {
                this.defaultGroup.SetReadOnly();
            }
            if (this.associatedConfigurationItem != null) {
                this.associatedConfigurationItem.SetReadOnly();
            }
            // The avatar is the last related object; scalar members need no cascading.
            if (this.avatarImage != null) {
                this.avatarImage.SetReadOnly();
            }
        }

    }
}
