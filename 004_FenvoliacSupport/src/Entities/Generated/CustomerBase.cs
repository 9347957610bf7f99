/*
 * Keeps a customer's values in protected fields and exposes them through virtual properties that
 * load on demand and track the state of each member in a CustomerLoadSpan. Each value property
 * getter works the same way unless the entity is loading or new: when its member's entry is
 * Unloaded, it marks the entry for loading and calls CustomerService.Fill on this object, then
 * returns the field. Each setter first calls VerifyIsEditable. It then marks the entry Loaded
 * while IsLoading is true, or Dirty when the entry was Unloaded or the value differs, and only
 * then stores the value. Properties that hold related entities share their span entry with the
 * related object, return an empty read-only instance instead of null, and make any object assigned
 * to them read-only.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated {
    /// <summary>
    /// Abstract base whose state lives in the fields below plus the span object. The getters pass
    /// `this as Customer` to the fill call, so for a derived instance that is not a Customer the
    /// `as` cast gives null rather than throwing, and Fill receives that null.
    /// </summary>
    public abstract class CustomerBase : EntityBase {

        /// <summary>
        /// Chains to the identifier constructor with 0. That constructor passes a null span, so a
        /// parameterless instance ends up with a new CustomerLoadSpan(false), the same default the
        /// null branch below builds.
        /// </summary>
        public CustomerBase() : this(0) {}

        /// <param name="identifier">This entities unique ID field, primary key for backing <see cref="Customer"/> in the database.</param>
        public CustomerBase(int identifier) : this(identifier, null) {}

        /// <param name="identifier">This entities unique ID field, primary key for backing <see cref="Customer"/> in the database.</param>
        public CustomerBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan customerLoadSpan) : base(identifier) {
            // A null span falls back to new CustomerLoadSpan(false). Otherwise a fresh
            // CustomerLoadSpan is constructed from the caller's span instead of storing that
            // instance, so at construction this entity never holds the very object that was passed
            // in.
            if (customerLoadSpan == null) {
                loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false);
            } else {
                // Because this is a new object, later state changes made through this entity's
                // setters go to this instance and not to the span object the caller passed in.
                loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(customerLoadSpan);
            }
        }

        /// <summary>
        /// Holds the load and change state of every member of this entity. Each value property
        /// reads and writes its own entry here, and each related-entity property hands its entry to
        /// the related object, so that object and this customer work on one shared entry.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan;

        /// <summary>
        /// Never returns null. If the field is null when read, the getter installs a default span
        /// built with false, the same value the constructors use, and later reads get that same
        /// instance back.
        /// </summary>
        public Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan LoadSpan {
            get {
                // The field can be replaced only through the constructors or SetLoadSpan, and both
                // refuse to leave it null. This check therefore covers any read that happens
                // before either of them has assigned it.
                if (loadSpan == null) {
                    loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(false);
                }
                return loadSpan;
            }
        }

        #region Primitive Properties

        /// <summary>
        /// Backing field for PendingDeletion. It starts false, and that is what a new entity
        /// reports, because the getters skip loading while IsNew is true.
        /// </summary>
        protected bool pendingDeletion = false;

        /// <summary>
        /// Customer database Guid, unique across systems.
        ///  </summary>
        protected System.Guid guid = System.Guid.Empty;

        /// <summary>
        /// Every string field starts as string.Empty rather than null, and every text setter turns
        /// null into empty. Through the properties shown, these fields therefore never hold null.
        /// </summary>
        protected string firstName = string.Empty;

        protected string lastName = string.Empty;

        protected string emailAddress = string.Empty;

        /// <summary>
        /// Text field kept apart from the integer identifier passed to the constructors. No code in
        /// this class ties the two together or derives one from the other.
        /// </summary>
        protected string customerID = string.Empty;

        /// <summary>
        /// Plain text location, separate from any related entity. Like the other text fields, it is
        /// compared after trimming when set.
        /// </summary>
        protected string location = string.Empty;

        /// <summary>
        /// This identifies what department the user is part of.
        ///  </summary>
        protected string department = string.Empty;

        protected string phone = string.Empty;

        protected string fax = string.Empty;

        protected string cellular = string.Empty;

        /// <summary>
        /// Indicates whether the user is approved to access the user portal.
        ///  </summary>
        protected bool approvedToAccessEUD = false;

        protected bool allowedToViewCompanyIncidents = false;

        protected bool allowedToViewDepartmentIncidents = false;

        protected bool allowedToViewLocationIncidents = false;

        protected bool allowedToViewAssociatedGroupsIncidents = false;

        /// <summary>
        /// Text key with no Auditable attribute on its property. It starts empty and follows the
        /// same trim and dirty rules as the other text members.
        /// </summary>
        protected string synchronizationKey = string.Empty;

        /// <summary>
        /// DateTime.MinValue is the starting value. A new entity therefore reports MinValue from
        /// SynchronizationTime until a value is assigned.
        /// </summary>
        protected DateTime synchronizationTime = DateTime.MinValue;

        protected string manager = string.Empty;

        protected string title = string.Empty;

        protected string comments = string.Empty;

        protected string address1 = string.Empty;

        protected string address2 = string.Empty;

        protected string address3 = string.Empty;

        protected string city = string.Empty;

        protected string addressState = string.Empty;

        protected string postalCode = string.Empty;

        protected string country = string.Empty;

        protected string login = string.Empty;

        /// <summary>
        /// Passes through the same null-to-empty and Trim rule as the other text fields, so leading
        /// or trailing spaces in a value assigned to Password are dropped before it is stored.
        /// </summary>
        protected string password = string.Empty;

        protected string secondaryLogin = string.Empty;

        /// <summary>
        /// The vendor and purchasing flags that follow all start false and are stored
        /// independently. Nothing in this class makes one depend on another.
        /// </summary>
        protected bool isVendor = false;

        protected bool allowedToSubmitPurchase = false;

        protected bool allowedToSelectVendor = false;

        protected bool allowedToEditRate = false;

        protected bool canViewServiceCost = false;

        /// <summary>
        /// A single string that holds any number of addresses as typed. Only the outer white space
        /// is removed when it is set.
        /// </summary>
        protected string additionalEmailAddresses = string.Empty;

        /// <summary>
        /// Starts as -1 cast to CustomerSource. C# lets an enum hold a value with no named member,
        /// so code that reads Source on a new entity should not assume the result matches a defined
        /// member.
        /// </summary>
        protected CustomerSource source = (CustomerSource)(- 1);

        /// <summary>
        /// Lazy-loaded like the other values. A Guid compares by value, so assigning a different
        /// Guid instance with the same value to a Loaded entry leaves the entry unchanged.
        /// </summary>
        public virtual System.Guid Guid {
            get {
                // While IsLoading is true the getter returns the field without touching the span,
                // so any read made during a load cannot start a nested Fill.
                if (!IsLoading) {
                    // A new entity never lazy-loads. Its getters return the field as it stands,
                    // for example Guid.Empty for a Guid that was never assigned.
                    if (!IsNew) {
                        // Only an Unloaded entry triggers work. Loaded and Dirty entries return
                        // the field directly, so a value the caller has set is never replaced by a
                        // Fill started from this getter.
                        if (this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            // The Load flag gates logging. LogLazyLoad runs only while the flag is
                            // still false, and the flag is set to true before Fill is called, so
                            // it is already true when Fill runs.
                            if (!this.LoadSpan.Guid.Load) {
                                LogLazyLoad();
                                // Writes through the field rather than the LoadSpan property. The
                                // LoadSpan getter ran on the lines above, so the field is not null
                                // at this point.
                                this.loadSpan.Guid.Load = true;
                            }
                            // Fill is called with this object cast with `as`. The getter then
                            // returns whatever the field holds after the call, with no check on
                            // whether the entry has left the Unloaded state.
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                // If Fill left the field as it was, the initial Guid.Empty is returned, and the
                // entry stays in whatever state Fill left it.
                return guid;
            }
            set {
                // VerifyIsEditable runs before any state or field change. If it throws, neither
                // the span entry nor the field is touched.
                VerifyIsEditable();
                System.Guid newValue = value;

                if (this.IsLoading) {
                    // During a load the entry becomes Loaded whatever the value, so values written
                    // by the loading code are not counted as changes.
                    this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // Outside a load the entry becomes Dirty when it was still Unloaded (even if
                    // the new value equals the default) or when the value differs. An equal value
                    // on a Loaded entry leaves it Loaded. Nothing here moves an entry back from
                    // Dirty, so setting a value back to its original keeps it Dirty.
                    if ((this.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (guid != newValue)) {
                        this.LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                // The field is written after the comparison above, which has to read the old
                // value. Writing it first would make every assignment compare equal.
                this.guid = newValue;
            }
        }

        /// <summary>
        /// Text values are trimmed on write. For example, assigning "  Ann " stores "Ann", and if
        /// the loaded value was already "Ann" the entry stays Loaded because the comparison uses
        /// the trimmed value.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("First Name", true, false, false, false, 1)]
        public virtual string FirstName {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.FirstName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.FirstName.Load) {
                                LogLazyLoad();
                                this.loadSpan.FirstName.Load = true;
                            }
                            // Each read that finds FirstName Unloaded calls Fill, whichever other
                            // members are already loaded, because only this member's entry is
                            // checked.
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return firstName;
            }
            set {
                VerifyIsEditable();
                // Null becomes string.Empty and any other value is trimmed before the comparison.
                // Null and "   " therefore both compare equal to an empty stored name.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.FirstName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // The string != used here is the ordinal comparison of System.String, so a
                    // change in letter case alone, such as "ann" to "Ann", marks the entry Dirty.
                    if ((this.LoadSpan.FirstName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (firstName != newValue)) {
                        this.LoadSpan.FirstName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.firstName = newValue;
            }
        }

        /// <summary>
        /// Same lazy-load and dirty tracking as FirstName. Each text property has its own span
        /// entry, so reading LastName can still call Fill after FirstName has loaded, if LastName's
        /// entry remains Unloaded.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Last Name", true, false, false, false, 2)]
        public virtual string LastName {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.LastName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.LastName.Load) {
                                LogLazyLoad();
                                this.loadSpan.LastName.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return lastName;
            }
            set {
                VerifyIsEditable();
                // Trim removes only leading and trailing white space. Inner spaces, as in "van
                // Dyke", are kept and take part in the comparison.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.LastName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.LastName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (lastName != newValue)) {
                        this.LoadSpan.LastName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.lastName = newValue;
            }
        }

        /// <summary>
        /// No format check is made on the address. Any text, once trimmed, is stored and compared
        /// exactly as given.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Email", true, false, false, false, 5)]
        public virtual string EmailAddress {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.EmailAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.EmailAddress.Load) {
                                LogLazyLoad();
                                this.loadSpan.EmailAddress.Load = true;
                            }
                            // Fill runs every time this getter finds the entry Unloaded. If the
                            // entry is still Unloaded after the call, the next read calls Fill
                            // again, and while the Load flag stays true it does so without
                            // logging.
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return emailAddress;
            }
            set {
                VerifyIsEditable();
                // An empty string is both the default and what null becomes, so assigning null to
                // a loaded, non-empty address marks the entry Dirty and stores empty.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.EmailAddress.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.EmailAddress.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (emailAddress != newValue)) {
                        this.LoadSpan.EmailAddress.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.emailAddress = newValue;
            }
        }

        /// <summary>
        /// A text identifier kept apart from the integer key. Because of trimming, " C-100 " and
        /// "C-100" are treated as the same value here.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Customer ID", true, false, false, false, 3)]
        public virtual string CustomerID {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.CustomerID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.CustomerID.Load) {
                                LogLazyLoad();
                                this.loadSpan.CustomerID.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return customerID;
            }
            set {
                VerifyIsEditable();
                // Trimming happens before the comparison, so stray outer spaces typed around an
                // unchanged identifier do not make the entry Dirty once it is Loaded.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.CustomerID.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.CustomerID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (customerID != newValue)) {
                        this.LoadSpan.CustomerID.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.customerID = newValue;
            }
        }

        /// <summary>
        /// Plain text, not an object. Unlike Company or CostCenter, no related entity or read-only
        /// handling is involved when it is set.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Location", true, false, false, false, 10)]
        public virtual string Location {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Location.Load) {
                                LogLazyLoad();
                                this.loadSpan.Location.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return location;
            }
            set {
                VerifyIsEditable();
                // An entry that is Loaded with "Main" and is assigned "Main " stays Loaded,
                // because the value is trimmed to "Main" before the comparison.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Location.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Location.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (location != newValue)) {
                        this.LoadSpan.Location.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.location = newValue;
            }
        }

        /// <summary>
        /// This identifies what department the user is part of.
        ///  </summary>
        [Fenvolia.cSupport.Services.Auditable("Department", true, false, false, false, 12)]
        public virtual string Department {
            // For a persisted entity, an empty department returned here can mean either a stored
            // empty value or a Fill that left the field untouched. The getter does not distinguish
            // the two.
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Department.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Department.Load) {
                                LogLazyLoad();
                                this.loadSpan.Department.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return department;
            }
            set {
                VerifyIsEditable();
                // The same null-to-empty and trim rule as the other text setters applies. The
                // Department text is independent of the AllowedToViewDepartmentIncidents flag
                // further down.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Department.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Department.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (department != newValue)) {
                        this.LoadSpan.Department.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.department = newValue;
            }
        }

        /// <summary>
        /// Stored as free text. Trimming applies, but characters such as dashes or brackets inside
        /// the number are kept as typed.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Phone", true, false, false, false, 6)]
        public virtual string Phone {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Phone.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Phone.Load) {
                                LogLazyLoad();
                                this.loadSpan.Phone.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return phone;
            }
            set {
                VerifyIsEditable();
                // Because the value is trimmed first, a number typed with trailing spaces matches
                // the stored one and leaves a Loaded entry unchanged.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Phone.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Phone.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (phone != newValue)) {
                        this.LoadSpan.Phone.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.phone = newValue;
            }
        }

        /// <summary>
        /// Follows the Phone pattern exactly, with its own entry LoadSpan.Fax. Changing only Fax
        /// leaves Phone's entry as it was.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Fax", true, false, false, false, 7)]
        public virtual string Fax {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Fax.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Fax.Load) {
                                LogLazyLoad();
                                this.loadSpan.Fax.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return fax;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Fax.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Fax.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (fax != newValue)) {
                        this.LoadSpan.Fax.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.fax = newValue;
            }
        }

        /// <summary>
        /// Another independent text number. Assigning null to a loaded, non-empty Cellular stores
        /// empty and marks its entry Dirty, while assigning null to an already empty one changes
        /// nothing.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Cellular", true, false, false, false, 8)]
        public virtual string Cellular {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Cellular.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Cellular.Load) {
                                LogLazyLoad();
                                this.loadSpan.Cellular.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return cellular;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Cellular.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Cellular.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (cellular != newValue)) {
                        this.LoadSpan.Cellular.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.cellular = newValue;
            }
        }

        /// <summary>
        /// Indicates whether the user is approved to access the user portal.
        ///  </summary>
        [Fenvolia.cSupport.Services.Auditable("Approved to Access EUD", true, false, false, false, 16)]
        public virtual bool ApprovedToAccessEUD {
            // Boolean members use the same lazy-load path. Before loading, a persisted entity's
            // field still holds its initial false, which is why the getter calls Fill first
            // whenever the entry is Unloaded.
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.ApprovedToAccessEUD.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.ApprovedToAccessEUD.Load) {
                                LogLazyLoad();
                                this.loadSpan.ApprovedToAccessEUD.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return approvedToAccessEUD;
            }
            set {
                VerifyIsEditable();
                // A bool needs no normalising, so the value is used exactly as given.
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ApprovedToAccessEUD.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // Setting true on an Unloaded entry marks it Dirty even when the stored value
                    // is also true, because the comparison is against a field that has not been
                    // filled.
                    if ((this.LoadSpan.ApprovedToAccessEUD.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (approvedToAccessEUD != newValue)) {
                        this.LoadSpan.ApprovedToAccessEUD.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.approvedToAccessEUD = newValue;
            }
        }

        /// <summary>
        /// First of four independent view flags. Each has its own entry, and setting one neither
        /// reads nor changes the others.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can View Work Items for Company", true, false, false, false, 17)]
        public virtual bool AllowedToViewCompanyIncidents {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToViewCompanyIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToViewCompanyIncidents.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToViewCompanyIncidents.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToViewCompanyIncidents;
            }
            set {
                VerifyIsEditable();
                // On a loaded entity, flipping this flag from false to true marks the entry Dirty.
                // Flipping it back to false keeps it Dirty, since no step here clears that state.
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToViewCompanyIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToViewCompanyIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToViewCompanyIncidents != newValue)) {
                        this.LoadSpan.AllowedToViewCompanyIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToViewCompanyIncidents = newValue;
            }
        }

        /// <summary>
        /// Stored and tracked separately from the Department text. Changing the department string
        /// has no effect on this flag.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can View Work Items for Department", true, false, false, false, 18)]
        public virtual bool AllowedToViewDepartmentIncidents {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToViewDepartmentIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToViewDepartmentIncidents.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToViewDepartmentIncidents.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToViewDepartmentIncidents;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToViewDepartmentIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToViewDepartmentIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToViewDepartmentIncidents != newValue)) {
                        this.LoadSpan.AllowedToViewDepartmentIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToViewDepartmentIncidents = newValue;
            }
        }

        /// <summary>
        /// Uses the same tracking as the company flag, with its own entry
        /// LoadSpan.AllowedToViewLocationIncidents. It is not tied to the Location text.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can View Work Items for Location", true, false, false, false, 19)]
        public virtual bool AllowedToViewLocationIncidents {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToViewLocationIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToViewLocationIncidents.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToViewLocationIncidents.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToViewLocationIncidents;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToViewLocationIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToViewLocationIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToViewLocationIncidents != newValue)) {
                        this.LoadSpan.AllowedToViewLocationIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToViewLocationIncidents = newValue;
            }
        }

        /// <summary>
        /// The last of the four view flags. Reading it on a new entity returns false without any
        /// Fill, because IsNew stops the load step.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can View Work Items for Associated Groups", true, false, false, false, 20)]
        public virtual bool AllowedToViewAssociatedGroupsIncidents {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToViewAssociatedGroupsIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToViewAssociatedGroupsIncidents.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToViewAssociatedGroupsIncidents.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToViewAssociatedGroupsIncidents;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToViewAssociatedGroupsIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToViewAssociatedGroupsIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToViewAssociatedGroupsIncidents != newValue)) {
                        this.LoadSpan.AllowedToViewAssociatedGroupsIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToViewAssociatedGroupsIncidents = newValue;
            }
        }

        /// <summary>
        /// A text login kept separately from Login. Both are trimmed, so values that differ only in
        /// outer spaces compare equal.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Secondary User Name", true, false, false, false, 14)]
        public virtual string SecondaryLogin {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.SecondaryLogin.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.SecondaryLogin.Load) {
                                LogLazyLoad();
                                this.loadSpan.SecondaryLogin.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return secondaryLogin;
            }
            set {
                VerifyIsEditable();
                // A null secondary login becomes empty. On a loaded entity that already holds
                // empty, this leaves the entry Loaded.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.SecondaryLogin.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.SecondaryLogin.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (secondaryLogin != newValue)) {
                        this.LoadSpan.SecondaryLogin.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.secondaryLogin = newValue;
            }
        }

        /// <summary>
        /// A plain tracked flag. Nothing in this class links it to AllowedToSelectVendor or the
        /// other purchasing members.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Is Vendor", false, false, false, false, 35)]
        public virtual bool IsVendor {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.IsVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.IsVendor.Load) {
                                LogLazyLoad();
                                this.loadSpan.IsVendor.Load = true;
                            }
                            // As with every getter here, a read on a persisted entity whose
                            // IsVendor entry is Unloaded triggers a full Fill call, not a read of
                            // this single member.
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return isVendor;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.IsVendor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.IsVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (isVendor != newValue)) {
                        this.LoadSpan.IsVendor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.isVendor = newValue;
            }
        }

        /// <summary>
        /// An independent purchasing flag with its own span entry. It starts false on a new entity.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can Submit Purchase", false, false, false, false, 37)]
        public virtual bool AllowedToSubmitPurchase {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToSubmitPurchase.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToSubmitPurchase.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToSubmitPurchase.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToSubmitPurchase;
            }
            set {
                VerifyIsEditable();
                // The bool is taken as is, so the only question for the dirty check is whether the
                // entry was Unloaded or the value flips.
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToSubmitPurchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToSubmitPurchase.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToSubmitPurchase != newValue)) {
                        this.LoadSpan.AllowedToSubmitPurchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToSubmitPurchase = newValue;
            }
        }

        /// <summary>
        /// Tracked like the other purchasing flags. Setting it checks only its own entry and field.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can Select Vendor", false, false, false, false, 38)]
        public virtual bool AllowedToSelectVendor {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToSelectVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToSelectVendor.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToSelectVendor.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToSelectVendor;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToSelectVendor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToSelectVendor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToSelectVendor != newValue)) {
                        this.LoadSpan.AllowedToSelectVendor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToSelectVendor = newValue;
            }
        }

        /// <summary>
        /// Another independent flag. A write during loading marks it Loaded even if it flips the
        /// value.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can Edit Rate", false, false, false, false, 39)]
        public virtual bool AllowedToEditRate {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AllowedToEditRate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AllowedToEditRate.Load) {
                                LogLazyLoad();
                                this.loadSpan.AllowedToEditRate.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return allowedToEditRate;
            }
            set {
                VerifyIsEditable();
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AllowedToEditRate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AllowedToEditRate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (allowedToEditRate != newValue)) {
                        this.LoadSpan.AllowedToEditRate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.allowedToEditRate = newValue;
            }
        }

        /// <summary>
        /// The last of the purchasing-related flags. Its getter and setter follow the same order of
        /// steps as every bool member above.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Can View Service Cost", false, false, false, false, 44)]
        public virtual bool CanViewServiceCost {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.CanViewServiceCost.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.CanViewServiceCost.Load) {
                                LogLazyLoad();
                                this.loadSpan.CanViewServiceCost.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return canViewServiceCost;
            }
            set {
                VerifyIsEditable();
                // On a Loaded entry, writing the same bool leaves the state unchanged, while
                // writing the opposite value marks it Dirty.
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.CanViewServiceCost.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.CanViewServiceCost.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (canViewServiceCost != newValue)) {
                        this.LoadSpan.CanViewServiceCost.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.canViewServiceCost = newValue;
            }
        }

        /// <summary>
        /// Has no Auditable attribute, unlike most text members here, but it is lazy-loaded and
        /// dirty-tracked in exactly the same way.
        /// </summary>
        public virtual string SynchronizationKey {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.SynchronizationKey.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.SynchronizationKey.Load) {
                                LogLazyLoad();
                                this.loadSpan.SynchronizationKey.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return synchronizationKey;
            }
            set {
                VerifyIsEditable();
                // The key is trimmed like any other text, so outer white space is never part of
                // the stored key.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.SynchronizationKey.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.SynchronizationKey.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (synchronizationKey != newValue)) {
                        this.LoadSpan.SynchronizationKey.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.synchronizationKey = newValue;
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue. Reading it on a persisted entity whose entry is Unloaded
        /// calls Fill before returning the field.
        /// </summary>
        public virtual System.DateTime SynchronizationTime {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.SynchronizationTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.SynchronizationTime.Load) {
                                LogLazyLoad();
                                this.loadSpan.SynchronizationTime.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return synchronizationTime;
            }
            set {
                VerifyIsEditable();
                System.DateTime newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.SynchronizationTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // DateTime != compares ticks only, not Kind. Two values with the same ticks
                    // but different Kind count as equal and leave a Loaded entry unchanged.
                    if ((this.LoadSpan.SynchronizationTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (synchronizationTime != newValue)) {
                        this.LoadSpan.SynchronizationTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.synchronizationTime = newValue;
            }
        }

        /// <summary>
        /// Stored as text, not as a reference to another customer. No lookup happens when it is
        /// written.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Manager", true, false, false, false, 11)]
        public virtual string Manager {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Manager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Manager.Load) {
                                LogLazyLoad();
                                this.loadSpan.Manager.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return manager;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Manager.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Manager.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (manager != newValue)) {
                        this.LoadSpan.Manager.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.manager = newValue;
            }
        }

        /// <summary>
        /// A trimmed free-text title with its own entry. An empty title is both the default and
        /// what null becomes.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Title", true, false, false, false, 4)]
        public virtual string Title {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Title.Load) {
                                LogLazyLoad();
                                this.loadSpan.Title.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return title;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Title.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (title != newValue)) {
                        this.LoadSpan.Title.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.title = newValue;
            }
        }

        /// <summary>
        /// Longer free text also goes through Trim, so leading and trailing line breaks are removed
        /// before the value is stored or compared.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Comments", true, false, false, false, 33)]
        public virtual string Comments {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Comments.Load) {
                                LogLazyLoad();
                                this.loadSpan.Comments.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return comments;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (comments != newValue)) {
                        this.LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.comments = newValue;
            }
        }

        /// <summary>
        /// Only a tracked flag. Setting it to true changes this field and its entry, and the code
        /// here performs no delete.
        /// </summary>
        public virtual bool PendingDeletion {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.PendingDeletion.Load) {
                                LogLazyLoad();
                                this.loadSpan.PendingDeletion.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return pendingDeletion;
            }
            set {
                VerifyIsEditable();
                // As with the other bools, a value written during loading marks the entry Loaded,
                // and a value written afterwards marks it Dirty only when the entry was Unloaded
                // or the value changes.
                bool newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (pendingDeletion != newValue)) {
                        this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.pendingDeletion = newValue;
            }
        }

        /// <summary>
        /// The first of three address lines, each with its own field and entry. Setting one line
        /// never affects the other two.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Address 1", true, false, false, false, 25)]
        public virtual string Address1 {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Address1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Address1.Load) {
                                LogLazyLoad();
                                this.loadSpan.Address1.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return address1;
            }
            set {
                VerifyIsEditable();
                // The line is trimmed, so an address line made only of spaces is stored as empty.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Address1.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Address1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (address1 != newValue)) {
                        this.LoadSpan.Address1.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.address1 = newValue;
            }
        }

        /// <summary>
        /// The second address line, tracked independently. An empty value is the default for a new
        /// entity.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Address 2", true, false, false, false, 26)]
        public virtual string Address2 {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Address2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Address2.Load) {
                                LogLazyLoad();
                                this.loadSpan.Address2.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return address2;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Address2.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Address2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (address2 != newValue)) {
                        this.LoadSpan.Address2.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.address2 = newValue;
            }
        }

        /// <summary>
        /// The third address line. It is lazy-loaded through the same Fill call as every other
        /// member when its entry is Unloaded.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Address 3", true, false, false, false, 27)]
        public virtual string Address3 {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Address3.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Address3.Load) {
                                LogLazyLoad();
                                this.loadSpan.Address3.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return address3;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Address3.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Address3.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (address3 != newValue)) {
                        this.LoadSpan.Address3.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.address3 = newValue;
            }
        }

        /// <summary>
        /// A trimmed city name with its own entry. Letter case matters when it is compared.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("City", true, false, false, false, 28)]
        public virtual string City {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.City.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.City.Load) {
                                LogLazyLoad();
                                this.loadSpan.City.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return city;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.City.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.City.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (city != newValue)) {
                        this.LoadSpan.City.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.city = newValue;
            }
        }

        /// <summary>
        /// The span entry for this member is LoadSpan.AddressState, which is a separate thing from
        /// the LoadSpanState values used for the entries.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("State", true, false, false, false, 29)]
        public virtual string AddressState {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AddressState.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AddressState.Load) {
                                LogLazyLoad();
                                this.loadSpan.AddressState.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return addressState;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.AddressState.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AddressState.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (addressState != newValue)) {
                        this.LoadSpan.AddressState.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.addressState = newValue;
            }
        }

        /// <summary>
        /// Stored as text, so leading zeros and letters are kept. Only the outer white space is
        /// trimmed.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Zip", true, false, false, false, 30)]
        public virtual string PostalCode {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.PostalCode.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.PostalCode.Load) {
                                LogLazyLoad();
                                this.loadSpan.PostalCode.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return postalCode;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.PostalCode.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.PostalCode.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (postalCode != newValue)) {
                        this.LoadSpan.PostalCode.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.postalCode = newValue;
            }
        }

        /// <summary>
        /// Free-text country. Like the other address parts, it is compared ordinally after
        /// trimming.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Country", true, false, false, false, 31)]
        public virtual string Country {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Country.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Country.Load) {
                                LogLazyLoad();
                                this.loadSpan.Country.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return country;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Country.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Country.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (country != newValue)) {
                        this.LoadSpan.Country.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.country = newValue;
            }
        }

        /// <summary>
        /// A login name that is trimmed like other text. Case differences count as a change when it
        /// is compared.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("EUD User Name", true, false, false, false, 13)]
        public virtual string Login {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Login.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Login.Load) {
                                LogLazyLoad();
                                this.loadSpan.Login.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return login;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Login.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Login.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (login != newValue)) {
                        this.LoadSpan.Login.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.login = newValue;
            }
        }

        /// <summary>
        /// Lazy-loaded and dirty-tracked like the other strings. Its getter returns the stored
        /// field, and it carries no Auditable attribute.
        /// </summary>
        public virtual string Password {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Password.Load) {
                                LogLazyLoad();
                                this.loadSpan.Password.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return password;
            }
            set {
                VerifyIsEditable();
                // The null-to-empty and Trim rule applies here too. For example, "abc " becomes
                // "abc" before it is compared and stored.
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Password.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (password != newValue)) {
                        this.LoadSpan.Password.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.password = newValue;
            }
        }

        /// <summary>
        /// One string that can hold several addresses. Separators inside it are kept as typed, and
        /// only the outer white space is trimmed.
        /// </summary>
        public virtual string AdditionalEmailAddresses {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AdditionalEmailAddresses.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AdditionalEmailAddresses.Load) {
                                LogLazyLoad();
                                this.loadSpan.AdditionalEmailAddresses.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return additionalEmailAddresses;
            }
            set {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (this.IsLoading) {
                    this.LoadSpan.AdditionalEmailAddresses.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AdditionalEmailAddresses.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (additionalEmailAddresses != newValue)) {
                        this.LoadSpan.AdditionalEmailAddresses.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.additionalEmailAddresses = newValue;
            }
        }

        /// <summary>
        /// An enum compares by its underlying value, so assigning the member already held to a
        /// Loaded entry leaves the entry Loaded.
        /// </summary>
        public virtual CustomerSource Source {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Source.Load) {
                                LogLazyLoad();
                                this.loadSpan.Source.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                return source;
            }
            set {
                VerifyIsEditable();
                // The enum value is not validated here, so any integer cast to CustomerSource is
                // stored as given.
                Fenvolia.cSupport.Entities.CustomerSource newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.Source.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || (source != newValue)) {
                        this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.source = newValue;
            }
        }

        #endregion

        #region 1-1 Members

        /// <summary>
        /// Null until it is set or until the Company getter first runs. From then on the getter
        /// keeps at least an empty placeholder instance here.
        /// </summary>
        protected Fenvolia.cSupport.Entities.Company company;

        /// <summary>
        /// Never returns null. When the field is null after the load step, the getter builds an
        /// empty Company, merges that object's span into this customer's Company entry, makes the
        /// new object use that entry, and marks it read-only.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Primary Company", true, false, 9)]
        public virtual Fenvolia.cSupport.Entities.Company Company {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.Company.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.Company.Load) {
                                LogLazyLoad();
                                // Related-entity getters set the Load flag through the LoadSpan
                                // property rather than the field, with the same effect, because
                                // the property was just read.
                                this.LoadSpan.Company.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                // The (object) casts force a reference null check and bypass any == operator the
                // entity types may define.
                if ((object)company == null) {
                    company = new Fenvolia.cSupport.Entities.Company();
                    // Merge comes before SetLoadSpan, so the placeholder's own span is folded into
                    // this customer's entry before the placeholder switches over to share that
                    // entry.
                    this.LoadSpan.Company.Merge(company.LoadSpan);
                    company.SetLoadSpan(this.LoadSpan.Company);
                    // The placeholder is read-only straight away, so a caller reading Company on a
                    // customer without one gets an object that goes through its read-only handling
                    // if edited.
                    company.SetReadOnly();
                }

                return company;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Company newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.Company.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // The comparison is by reference. Assigning a different Company object with
                    // the same data marks the entry Dirty, and reassigning the same object to a
                    // Loaded entry does not.
                    if ((this.LoadSpan.Company.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)company != (object)newValue)) {
                        this.LoadSpan.Company.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                // Null can be stored. The next read of Company then replaces it with an empty
                // read-only placeholder, so callers see an object rather than null.
                this.company = newValue;

                if ((object)company != null) {
                    // The merge and rebind run only when the object does not already share this
                    // customer's entry, so assigning the same object twice does not merge the
                    // entry into itself.
                    if (!object.ReferenceEquals(company.LoadSpan, this.LoadSpan.Company)) {
                        this.LoadSpan.Company.Merge(company.LoadSpan);
                        company.SetLoadSpan(this.LoadSpan.Company);
                    }
                    // Runs for every non-null assignment, so the caller's object is switched to
                    // read-only as well, even when it was shared already.
                    company.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.ServiceLevelAgreement serviceLevelAgreement;

        /// <summary>
        /// Same ownership rules as Company, with the entry LoadSpan.ServiceLevelAgreement. A
        /// missing agreement is shown as an empty read-only instance, not null.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Custom SLA", true, false, 32)]
        public virtual Fenvolia.cSupport.Entities.ServiceLevelAgreement ServiceLevelAgreement {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.ServiceLevelAgreement.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.ServiceLevelAgreement.Load) {
                                LogLazyLoad();
                                this.LoadSpan.ServiceLevelAgreement.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                // The placeholder is created only after the load step, so a Fill that assigns the
                // agreement prevents a placeholder from being made.
                if ((object)serviceLevelAgreement == null) {
                    serviceLevelAgreement = new Fenvolia.cSupport.Entities.ServiceLevelAgreement();
                    this.LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
                    serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);
                    serviceLevelAgreement.SetReadOnly();
                }

                return serviceLevelAgreement;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ServiceLevelAgreement newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ServiceLevelAgreement.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // A reference check, as with Company. A null field compared with a null
                    // newValue counts as equal, so setting null on a Loaded entry that already
                    // holds null leaves it Loaded.
                    if ((this.LoadSpan.ServiceLevelAgreement.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)serviceLevelAgreement != (object)newValue)) {
                        this.LoadSpan.ServiceLevelAgreement.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.serviceLevelAgreement = newValue;

                if ((object)serviceLevelAgreement != null) {
                    // The agreement object adopts this customer's entry only when it does not
                    // already hold it, after its own span has been merged into the entry.
                    if (!object.ReferenceEquals(serviceLevelAgreement.LoadSpan, this.LoadSpan.ServiceLevelAgreement)) {
                        this.LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
                        serviceLevelAgreement.SetLoadSpan(this.LoadSpan.ServiceLevelAgreement);
                    }
                    serviceLevelAgreement.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.Group primaryGroup;

        /// <summary>
        /// Related group, handled like Company. The related object and this customer share the
        /// entry LoadSpan.PrimaryGroup after a read or an assignment.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Primary Group", false, false, 21)]
        public virtual Fenvolia.cSupport.Entities.Group PrimaryGroup {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.PrimaryGroup.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.PrimaryGroup.Load) {
                                LogLazyLoad();
                                this.LoadSpan.PrimaryGroup.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)primaryGroup == null) {
                    primaryGroup = new Fenvolia.cSupport.Entities.Group();
                    this.LoadSpan.PrimaryGroup.Merge(primaryGroup.LoadSpan);
                    // From this point the new group's span is this customer's entry, so later
                    // state changes on either side go to the same object.
                    primaryGroup.SetLoadSpan(this.LoadSpan.PrimaryGroup);
                    primaryGroup.SetReadOnly();
                }

                return primaryGroup;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Group newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.PrimaryGroup.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // Swapping one group object for another marks the entry Dirty even if both
                    // describe the same group, because only references are compared.
                    if ((this.LoadSpan.PrimaryGroup.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)primaryGroup != (object)newValue)) {
                        this.LoadSpan.PrimaryGroup.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.primaryGroup = newValue;

                if ((object)primaryGroup != null) {
                    if (!object.ReferenceEquals(primaryGroup.LoadSpan, this.LoadSpan.PrimaryGroup)) {
                        this.LoadSpan.PrimaryGroup.Merge(primaryGroup.LoadSpan);
                        primaryGroup.SetLoadSpan(this.LoadSpan.PrimaryGroup);
                    }
                    // The assigned group ends up read-only whether or not it was rebound to this
                    // customer's entry.
                    primaryGroup.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle;

        /// <summary>
        /// The first of two members typed ApprovalCycle. Each has its own field and span entry.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Approval Cycle", true, false, 34)]
        public virtual Fenvolia.cSupport.Entities.ApprovalCycle ApprovalCycle {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.ApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.ApprovalCycle.Load) {
                                LogLazyLoad();
                                this.LoadSpan.ApprovalCycle.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)approvalCycle == null) {
                    approvalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
                    this.LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                    approvalCycle.SetLoadSpan(this.LoadSpan.ApprovalCycle);
                    // The empty cycle is read-only from the moment it is created, matching the
                    // assigned objects that the setter below makes read-only.
                    approvalCycle.SetReadOnly();
                }

                return approvalCycle;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ApprovalCycle newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.ApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)approvalCycle != (object)newValue)) {
                        this.LoadSpan.ApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                // The field changes before the rebind step, so that step works on the newly
                // assigned cycle and never on the one it replaced.
                this.approvalCycle = newValue;

                if ((object)approvalCycle != null) {
                    if (!object.ReferenceEquals(approvalCycle.LoadSpan, this.LoadSpan.ApprovalCycle)) {
                        this.LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                        approvalCycle.SetLoadSpan(this.LoadSpan.ApprovalCycle);
                    }
                    approvalCycle.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.ApprovalCycle purchasingApprovalCycle;

        /// <summary>
        /// Uses the same entity type as ApprovalCycle but a separate field and entry, so the two
        /// can hold different objects or the very same one.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Purchasing Approval Cycle", true, false, 36)]
        public virtual Fenvolia.cSupport.Entities.ApprovalCycle PurchasingApprovalCycle {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.PurchasingApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.PurchasingApprovalCycle.Load) {
                                LogLazyLoad();
                                this.LoadSpan.PurchasingApprovalCycle.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)purchasingApprovalCycle == null) {
                    purchasingApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
                    this.LoadSpan.PurchasingApprovalCycle.Merge(purchasingApprovalCycle.LoadSpan);
                    // Binds the placeholder to the PurchasingApprovalCycle entry, not the
                    // ApprovalCycle entry, even though the types match.
                    purchasingApprovalCycle.SetLoadSpan(this.LoadSpan.PurchasingApprovalCycle);
                    purchasingApprovalCycle.SetReadOnly();
                }

                return purchasingApprovalCycle;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ApprovalCycle newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.PurchasingApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.PurchasingApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)purchasingApprovalCycle != (object)newValue)) {
                        this.LoadSpan.PurchasingApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.purchasingApprovalCycle = newValue;

                if ((object)purchasingApprovalCycle != null) {
                    if (!object.ReferenceEquals(purchasingApprovalCycle.LoadSpan, this.LoadSpan.PurchasingApprovalCycle)) {
                        this.LoadSpan.PurchasingApprovalCycle.Merge(purchasingApprovalCycle.LoadSpan);
                        // If the same cycle object is assigned to both approval members, the
                        // second assignment rebinds it to the second entry, because its LoadSpan
                        // then no longer matches.
                        purchasingApprovalCycle.SetLoadSpan(this.LoadSpan.PurchasingApprovalCycle);
                    }
                    purchasingApprovalCycle.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Related source object of type ActiveDirectoryDefinition. Null until it is set or first
        /// read.
        /// </summary>
        protected Fenvolia.cSupport.Entities.ActiveDirectoryDefinition aDSyncSource;

        /// <summary>
        /// Has no Auditable attribute, but it follows the same load, placeholder and read-only
        /// steps as the audited related members.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.ActiveDirectoryDefinition ADSyncSource {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.ADSyncSource.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.ADSyncSource.Load) {
                                LogLazyLoad();
                                this.LoadSpan.ADSyncSource.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)aDSyncSource == null) {
                    aDSyncSource = new Fenvolia.cSupport.Entities.ActiveDirectoryDefinition();
                    this.LoadSpan.ADSyncSource.Merge(aDSyncSource.LoadSpan);
                    // The placeholder shares this customer's ADSyncSource entry from here on.
                    aDSyncSource.SetLoadSpan(this.LoadSpan.ADSyncSource);
                    aDSyncSource.SetReadOnly();
                }

                return aDSyncSource;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ActiveDirectoryDefinition newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.ADSyncSource.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.ADSyncSource.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)aDSyncSource != (object)newValue)) {
                        this.LoadSpan.ADSyncSource.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                // Storing null is allowed. The getter will later replace it with an empty
                // read-only instance.
                this.aDSyncSource = newValue;

                if ((object)aDSyncSource != null) {
                    if (!object.ReferenceEquals(aDSyncSource.LoadSpan, this.LoadSpan.ADSyncSource)) {
                        this.LoadSpan.ADSyncSource.Merge(aDSyncSource.LoadSpan);
                        aDSyncSource.SetLoadSpan(this.LoadSpan.ADSyncSource);
                    }
                    aDSyncSource.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.LdapDefinition ldapSyncSource;

        /// <summary>
        /// Related source object of type LdapDefinition, handled separately from ADSyncSource. The
        /// two fields and entries are independent.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.LdapDefinition LdapSyncSource {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.LdapSyncSource.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.LdapSyncSource.Load) {
                                LogLazyLoad();
                                this.LoadSpan.LdapSyncSource.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)ldapSyncSource == null) {
                    ldapSyncSource = new Fenvolia.cSupport.Entities.LdapDefinition();
                    this.LoadSpan.LdapSyncSource.Merge(ldapSyncSource.LoadSpan);
                    // Rebinding here means the LDAP placeholder and this customer's entry stay the
                    // same object from then on.
                    ldapSyncSource.SetLoadSpan(this.LoadSpan.LdapSyncSource);
                    ldapSyncSource.SetReadOnly();
                }

                return ldapSyncSource;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.LdapDefinition newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.LdapSyncSource.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    // Dirty when the entry was Unloaded or a different object is given.
                    // Reassigning the same reference to a Loaded entry does not change the state.
                    if ((this.LoadSpan.LdapSyncSource.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)ldapSyncSource != (object)newValue)) {
                        this.LoadSpan.LdapSyncSource.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.ldapSyncSource = newValue;

                if ((object)ldapSyncSource != null) {
                    if (!object.ReferenceEquals(ldapSyncSource.LoadSpan, this.LoadSpan.LdapSyncSource)) {
                        this.LoadSpan.LdapSyncSource.Merge(ldapSyncSource.LoadSpan);
                        ldapSyncSource.SetLoadSpan(this.LoadSpan.LdapSyncSource);
                    }
                    ldapSyncSource.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.CostCenter costCenter;

        /// <summary>
        /// Related cost center, handled with the same placeholder and read-only rules as Company.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Cost Center", false, false, 40)]
        public virtual Fenvolia.cSupport.Entities.CostCenter CostCenter {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.CostCenter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.CostCenter.Load) {
                                LogLazyLoad();
                                this.LoadSpan.CostCenter.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)costCenter == null) {
                    costCenter = new Fenvolia.cSupport.Entities.CostCenter();
                    this.LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
                    costCenter.SetLoadSpan(this.LoadSpan.CostCenter);
                    // Once read-only, the placeholder matches the objects that SetReadOnly below
                    // passes the call on to.
                    costCenter.SetReadOnly();
                }

                return costCenter;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.CostCenter newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.CostCenter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.CostCenter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)costCenter != (object)newValue)) {
                        this.LoadSpan.CostCenter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.costCenter = newValue;

                if ((object)costCenter != null) {
                    if (!object.ReferenceEquals(costCenter.LoadSpan, this.LoadSpan.CostCenter)) {
                        this.LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
                        // After the merge, the cost center object holds this customer's CostCenter
                        // entry.
                        costCenter.SetLoadSpan(this.LoadSpan.CostCenter);
                    }
                    costCenter.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.JobFunction jobFunction;

        /// <summary>
        /// Related job function with its own field and entry, following the shared related-entity
        /// pattern.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Job Function", false, false, 41)]
        public virtual Fenvolia.cSupport.Entities.JobFunction JobFunction {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.JobFunction.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.JobFunction.Load) {
                                LogLazyLoad();
                                this.LoadSpan.JobFunction.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)jobFunction == null) {
                    jobFunction = new Fenvolia.cSupport.Entities.JobFunction();
                    this.LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
                    jobFunction.SetLoadSpan(this.LoadSpan.JobFunction);
                    // The new job function is read-only before it is returned, so the first caller
                    // already receives it in that state.
                    jobFunction.SetReadOnly();
                }

                return jobFunction;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.JobFunction newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.JobFunction.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.JobFunction.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)jobFunction != (object)newValue)) {
                        this.LoadSpan.JobFunction.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.jobFunction = newValue;

                if ((object)jobFunction != null) {
                    if (!object.ReferenceEquals(jobFunction.LoadSpan, this.LoadSpan.JobFunction)) {
                        this.LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
                        // Only runs when the object was bound to some other span, so the cost of a
                        // merge is paid once per object.
                        jobFunction.SetLoadSpan(this.LoadSpan.JobFunction);
                    }
                    jobFunction.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.ConfigurationItem associatedConfigurationItem;

        /// <summary>
        /// Related configuration item. A missing value is replaced on read by an empty read-only
        /// ConfigurationItem.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Configuration Item", false, false, 43)]
        public virtual Fenvolia.cSupport.Entities.ConfigurationItem AssociatedConfigurationItem {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AssociatedConfigurationItem.Load) {
                                LogLazyLoad();
                                this.LoadSpan.AssociatedConfigurationItem.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)associatedConfigurationItem == null) {
                    associatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
                    this.LoadSpan.AssociatedConfigurationItem.Merge(associatedConfigurationItem.LoadSpan);
                    associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    // Created and bound only when the field is still null after any Fill, so an
                    // item set by Fill is kept as is.
                    associatedConfigurationItem.SetReadOnly();
                }

                return associatedConfigurationItem;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.ConfigurationItem newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AssociatedConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AssociatedConfigurationItem.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)associatedConfigurationItem != (object)newValue)) {
                        this.LoadSpan.AssociatedConfigurationItem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.associatedConfigurationItem = newValue;

                if ((object)associatedConfigurationItem != null) {
                    if (!object.ReferenceEquals(associatedConfigurationItem.LoadSpan, this.LoadSpan.AssociatedConfigurationItem)) {
                        this.LoadSpan.AssociatedConfigurationItem.Merge(associatedConfigurationItem.LoadSpan);
                        associatedConfigurationItem.SetLoadSpan(this.LoadSpan.AssociatedConfigurationItem);
                    }
                    // Every non-null configuration item assigned here becomes read-only.
                    associatedConfigurationItem.SetReadOnly();
                }
            }
        }

        protected Fenvolia.cSupport.Entities.UserAvatarImage avatarImage;

        /// <summary>
        /// Related avatar image with no Auditable attribute. It is loaded and bound like the other
        /// related members.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.UserAvatarImage AvatarImage {
            get {
                if (!IsLoading) {
                    if (!IsNew) {
                        if (this.LoadSpan.AvatarImage.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
                            if (!this.LoadSpan.AvatarImage.Load) {
                                LogLazyLoad();
                                this.LoadSpan.AvatarImage.Load = true;
                            }
                            Fenvolia.cSupport.Services.CustomerService.Fill(this as Customer);
                        }
                    }
                }

                if ((object)avatarImage == null) {
                    avatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage();
                    this.LoadSpan.AvatarImage.Merge(avatarImage.LoadSpan);
                    avatarImage.SetLoadSpan(this.LoadSpan.AvatarImage);
                    // The placeholder image is read-only and shares this customer's AvatarImage
                    // entry.
                    avatarImage.SetReadOnly();
                }

                return avatarImage;
            }
            set {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.UserAvatarImage newValue = value;

                if (this.IsLoading) {
                    this.LoadSpan.AvatarImage.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                } else {
                    if ((this.LoadSpan.AvatarImage.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) || ((object)avatarImage != (object)newValue)) {
                        this.LoadSpan.AvatarImage.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                    }
                }

                this.avatarImage = newValue;

                if ((object)avatarImage != null) {
                    if (!object.ReferenceEquals(avatarImage.LoadSpan, this.LoadSpan.AvatarImage)) {
                        this.LoadSpan.AvatarImage.Merge(avatarImage.LoadSpan);
                        avatarImage.SetLoadSpan(this.LoadSpan.AvatarImage);
                    }
                    // The last related member. Its assigned object becomes read-only just as with
                    // Company and the others.
                    avatarImage.SetReadOnly();
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaces the whole span with the given instance, unlike the constructors, which build a
        /// new one. This lets owning code make this customer share an entry, the same way this
        /// class calls SetLoadSpan on its related objects.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan) {
            // A null span is refused with ArgumentNullException before anything changes, which
            // keeps the field non-null once set.
            if (loadSpan == null) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        #region Internal Members

        /// <summary>
        /// Calls the base first, then passes the call on to each related entity already held. Null
        /// fields are skipped, and placeholders created later by the getters mark themselves
        /// read-only.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            // The order of these calls does not matter, because each related field is checked and
            // handled on its own.
            if ((object)company != null) {company.SetReadOnly();}
            if ((object)serviceLevelAgreement != null) {serviceLevelAgreement.SetReadOnly();}
            if ((object)primaryGroup != null) {primaryGroup.SetReadOnly();}
            if ((object)approvalCycle != null) {approvalCycle.SetReadOnly();}
            if ((object)purchasingApprovalCycle != null) {purchasingApprovalCycle.SetReadOnly();}
            if ((object)aDSyncSource != null) {aDSyncSource.SetReadOnly();}
            if ((object)ldapSyncSource != null) {ldapSyncSource.SetReadOnly();}
            if ((object)costCenter != null) {costCenter.SetReadOnly();}
            if ((object)jobFunction != null) {jobFunction.SetReadOnly();}
            if ((object)associatedConfigurationItem != null) {associatedConfigurationItem.SetReadOnly();}
            if ((object)avatarImage != null) {avatarImage.SetReadOnly();}
        }

        #endregion
    }
}
