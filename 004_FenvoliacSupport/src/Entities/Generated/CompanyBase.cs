/*
 * Holds a company's persisted fields and fills them from CompanyService the first time they are
 * read. Each property pairs a backing field with its own slot in a CompanyLoadSpan. A slot moves
 * among NotLoaded, Loaded and Dirty. Setters mark a slot Loaded while the entity is loading.
 * Outside loading they mark it Dirty when the slot was never loaded or the value changes. Getters
 * of an existing entity that is not loading call CompanyService.Fill while their slot is still
 * NotLoaded. Reference properties share sub-spans of this span with their child entities and never
 * return null, and SetReadOnly passes read-only status down to every child already held.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated {
    /// <summary>
    /// Abstract base for Company. Every getter casts this to Company before calling
    /// CompanyService.Fill, so a runtime type that is not a Company would fail there with
    /// InvalidCastException.
    /// </summary>
    public abstract class CompanyBase : EntityBase {
        /// <summary>
        /// Boolean and entity fields start at the language defaults, false and null. The entity
        /// getters below never expose that null; they replace it with a read-only placeholder.
        /// </summary>
        protected bool pendingDeletion;
        protected bool isVendor;
        protected bool memberOfCompanyStructure;
        /// <summary>
        /// Each entity field is bound to the matching sub-span of loadSpan, such as
        /// LoadSpan.PrimaryContact, whenever a value is assigned or a placeholder is created.
        /// </summary>
        protected Customer primaryContact;
        protected ServiceLevelAgreement serviceLevelAgreement;
        protected ApprovalCycle approvalCycle;
        protected ApprovalCycle purchasingApprovalCycle;
        protected Group primaryGroup;
        protected CostCenter costCenter;
        protected JobFunction jobFunction;
        protected Company parent;
        protected CompanyRelationshipLabel companyRelationshipLabel;
        protected ConfigurationItem associatedConfigurationItem;
        /// <summary>
        /// Tracks load and change state for every property of this instance. It is private, so it
        /// is replaced only by the constructors and by SetLoadSpan, which refuses null.
        /// </summary>
        private CompanyLoadSpan loadSpan;
        /// <summary>
        /// Strings start as string.Empty and the Guid as Guid.Empty. A new entity never calls Fill
        /// from its getters, so it reads back these empty values rather than null until something
        /// is assigned.
        /// </summary>
        protected Guid guid = Guid.Empty;
        protected string name = string.Empty;
        protected string number = string.Empty;
        protected string phone = string.Empty;
        protected string location = string.Empty;
        protected string industry = string.Empty;
        protected string region = string.Empty;
        protected string comments = string.Empty;
        protected string streetAddress1 = string.Empty;
        protected string streetAddress2 = string.Empty;
        protected string streetAddress3 = string.Empty;
        protected string streetAddressCity = string.Empty;
        protected string streetAddressState = string.Empty;
        protected string streetAddressPostalCode = string.Empty;
        protected string streetAddressCountry = string.Empty;
        protected string mailingAddress1 = string.Empty;
        protected string mailingAddress2 = string.Empty;
        protected string mailingAddress3 = string.Empty;
        protected string mailingAddressCity = string.Empty;
        protected string mailingAddressState = string.Empty;
        protected string mailingAddressPostalCode = string.Empty;
        protected string mailingAddressCountry = string.Empty;

        /// <summary>
        /// Chains to the identifier constructor with 0, which chains on with a null span, so a
        /// parameterless company ends up with a fresh CompanyLoadSpan(false).
        /// </summary>
        public CompanyBase() : this(0) {
        }

        /// <summary>
        /// Passes null explicitly, with a cast so the call picks the CompanyLoadSpan overload,
        /// leading to the default span in the constructor below.
        /// </summary>
        public CompanyBase(int identifier) : this(identifier, (CompanyLoadSpan)null) {
        }

        /// <summary>
        /// With no span supplied, a new CompanyLoadSpan(false) is stored and the constructor
        /// returns early. Otherwise a new span is built from the given one, so the object the
        /// caller passed is never the one held in loadSpan.
        /// </summary>
        public CompanyBase(int identifier, CompanyLoadSpan companyLoadSpan) : base(identifier) {
            if (companyLoadSpan == null) {
                loadSpan = new CompanyLoadSpan(false);
                return;
            }
            loadSpan = new CompanyLoadSpan(companyLoadSpan);
        }

        /// <summary>
        /// Read by every getter and setter below. If the field is null it recreates a
        /// CompanyLoadSpan(false), so callers can use the result directly without a null check.
        /// </summary>
        public CompanyLoadSpan LoadSpan {
            get {
                if (loadSpan == null) {
                    loadSpan = new CompanyLoadSpan(false);
                }
                return loadSpan;
            }
        }

        /// <summary>
        /// The getter goes to the service only when the entity is neither loading nor new and the
        /// Guid slot is still NotLoaded. While loading, this keeps reads from calling Fill again. A
        /// new entity just returns Guid.Empty or whatever was last assigned.
        /// </summary>
        public virtual Guid Guid {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.NotLoaded) {
                    // If the slot was not requested in advance, the read is logged as a lazy load
                    // and the slot is flagged for loading before Fill runs. A slot that is already
                    // flagged goes straight to Fill with no log entry.
                    if (!LoadSpan.Guid.Load) {
                        LogLazyLoad();
                        // The field loadSpan is used directly here. It cannot be null at this
                        // point, because reading LoadSpan in the condition above created it if it
                        // was missing.
                        loadSpan.Guid.Load = true;
                    }
                    // Fill receives the whole entity, and the getter then returns the backing
                    // field. The value the caller sees is therefore whatever Fill has written into
                    // guid.
                    CompanyService.Fill((Company)this);
                }
                return guid;
            }
            set {
                VerifyIsEditable();
                // Guid is a value type, so unlike the string setters there is no null handling or
                // trimming before the comparison.
                Guid c = value;
                // While loading, the slot becomes Loaded whatever the value. Outside loading it
                // becomes Dirty if it was never loaded or the value differs. Example: a Loaded
                // slot holding G stays Loaded when G is assigned again, and turns Dirty when H is
                // assigned. Nothing here moves a Dirty slot back to Loaded, so restoring the
                // original value after a change leaves it Dirty.
                if (IsLoading) {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Guid.State == LoadSpanState.NotLoaded || guid != c) {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }
                // The field is written only after the state check, because that check compares the
                // incoming value against the old one.
                guid = c;
            }
        }

        /// <summary>
        /// Name follows the same read-then-fill and dirty-tracking steps as Guid, but the incoming
        /// string is normalised before it is compared or stored.
        /// </summary>
        [Auditable("Company Name", true, false, false, false, 1)]
        public virtual string Name {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Name.Load) {
                        LogLazyLoad();
                        loadSpan.Name.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return name;
            }
            set {
                VerifyIsEditable();
                // null becomes string.Empty and any other value is trimmed. Example: the stored
                // name is "Acme" in a Loaded slot and "  Acme " is assigned; it trims to "Acme",
                // compares equal, and the slot stays Loaded.
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Name.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Name.State == LoadSpanState.NotLoaded || name != c) {
                    LoadSpan.Name.SetState(LoadSpanState.Dirty);
                }
                name = c;
            }
        }

        /// <summary>
        /// Number repeats the Name steps exactly: trimmed on assignment, null stored as empty, and
        /// filled on the first read of an existing entity.
        /// </summary>
        [Auditable("Company Number", true, false, false, false, 3)]
        public virtual string Number {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Number.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Number.Load) {
                        LogLazyLoad();
                        loadSpan.Number.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return number;
            }
            set {
                VerifyIsEditable();
                // Assigning null to a Loaded number that is already empty compares "" with "" and
                // leaves the slot Loaded, so clearing an empty value is not recorded as a change.
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Number.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Number.State == LoadSpanState.NotLoaded || number != c) {
                    LoadSpan.Number.SetState(LoadSpanState.Dirty);
                }
                number = c;
            }
        }

        /// <summary>
        /// Phone input made only of whitespace, such as "   ", trims to string.Empty and is stored
        /// exactly like null.
        /// </summary>
        [Auditable("Phone", true, false, false, false, 5)]
        public virtual string Phone {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Phone.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Phone.Load) {
                        LogLazyLoad();
                        loadSpan.Phone.Load = true;
                    }
                    // Fill runs even when Phone was already flagged for loading; only the logging
                    // step is skipped in that case.
                    CompanyService.Fill((Company)this);
                }
                return phone;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Phone.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Phone.State == LoadSpanState.NotLoaded || phone != c) {
                    LoadSpan.Phone.SetState(LoadSpanState.Dirty);
                }
                phone = c;
            }
        }

        /// <summary>
        /// On an entity whose IsNew is true, reading Location returns the field without any service
        /// call, so a new company shows string.Empty until a value is set.
        /// </summary>
        [Auditable("Location", true, false, false, false, 7)]
        public virtual string Location {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Location.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Location.Load) {
                        LogLazyLoad();
                        loadSpan.Location.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return location;
            }
            set {
                // VerifyIsEditable runs before any state change. If it throws, both the slot and
                // the field keep their previous contents.
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Location.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Location.State == LoadSpanState.NotLoaded || location != c) {
                    LoadSpan.Location.SetState(LoadSpanState.Dirty);
                }
                location = c;
            }
        }

        /// <summary>
        /// A value that differs only in surrounding spaces is not a change here. For example,
        /// "Retail " against a stored "Retail" compares equal after trimming.
        /// </summary>
        [Auditable("Industry", true, false, false, false, 6)]
        public virtual string Industry {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Industry.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Industry.Load) {
                        LogLazyLoad();
                        loadSpan.Industry.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return industry;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Industry.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Industry.State == LoadSpanState.NotLoaded || industry != c) {
                    LoadSpan.Industry.SetState(LoadSpanState.Dirty);
                }
                industry = c;
            }
        }

        /// <summary>
        /// The comparison uses string !=, which is ordinal and case-sensitive. Assigning "north"
        /// over a stored "North" therefore marks the slot Dirty.
        /// </summary>
        [Auditable("Region", true, false, false, false, 4)]
        public virtual string Region {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Region.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Region.Load) {
                        LogLazyLoad();
                        loadSpan.Region.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return region;
            }
            set {
                VerifyIsEditable();
                // Trimming removes only leading and trailing whitespace, so inner spacing such as
                // "North  East" is stored and compared as given.
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Region.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Region.State == LoadSpanState.NotLoaded || region != c) {
                    LoadSpan.Region.SetState(LoadSpanState.Dirty);
                }
                region = c;
            }
        }

        /// <summary>
        /// Comments are trimmed like every other string field, so leading indentation and trailing
        /// line breaks in the text are dropped before it is stored.
        /// </summary>
        [Auditable("Comments", true, false, false, false, 28)]
        public virtual string Comments {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Comments.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Comments.Load) {
                        LogLazyLoad();
                        loadSpan.Comments.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return comments;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.Comments.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Comments.State == LoadSpanState.NotLoaded || comments != c) {
                    LoadSpan.Comments.SetState(LoadSpanState.Dirty);
                }
                comments = c;
            }
        }

        /// <summary>
        /// A boolean with no Auditable attribute. Assigning false to a NotLoaded slot still marks
        /// it Dirty, even though the field already holds false by default.
        /// </summary>
        public virtual bool PendingDeletion {
            get {
                if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.PendingDeletion.Load) {
                        LogLazyLoad();
                        loadSpan.PendingDeletion.Load = true;
                    }
                    // As with every scalar here, Fill is handed the entire entity. Which other
                    // slots it populates on the way is decided by the service, not by this getter.
                    CompanyService.Fill((Company)this);
                }
                return pendingDeletion;
            }
            set {
                VerifyIsEditable();
                bool c = value;
                if (IsLoading) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || pendingDeletion != c) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                }
                pendingDeletion = c;
            }
        }

        /// <summary>
        /// The street address has an independent slot for each part: three lines, city, state,
        /// postal code and country. A change to one part marks only that part Dirty.
        /// </summary>
        [Auditable("Street Address 1", true, false, false, false, 12)]
        public virtual string StreetAddress1 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddress1.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddress1.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddress1.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddress1;
            }
            set {
                VerifyIsEditable();
                // Assigning a value during loading marks the slot Loaded even if the trimmed value
                // is empty, so a blank line read from the source is not later treated as a change.
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddress1.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddress1.State == LoadSpanState.NotLoaded || streetAddress1 != c) {
                    LoadSpan.StreetAddress1.SetState(LoadSpanState.Dirty);
                }
                streetAddress1 = c;
            }
        }

        /// <summary>
        /// Assigning null clears the line to string.Empty. On a Loaded slot that held text, this
        /// counts as a change and marks the slot Dirty.
        /// </summary>
        [Auditable("Street Address 2", true, false, false, false, 13)]
        public virtual string StreetAddress2 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddress2.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddress2.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddress2.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddress2;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddress2.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddress2.State == LoadSpanState.NotLoaded || streetAddress2 != c) {
                    LoadSpan.StreetAddress2.SetState(LoadSpanState.Dirty);
                }
                streetAddress2 = c;
            }
        }

        /// <summary>
        /// Reads while IsLoading is true never call Fill. A loader that reads this property
        /// mid-load sees whatever the field holds so far.
        /// </summary>
        [Auditable("Street Address 3", true, false, false, false, 14)]
        public virtual string StreetAddress3 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddress3.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddress3.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddress3.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddress3;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddress3.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddress3.State == LoadSpanState.NotLoaded || streetAddress3 != c) {
                    LoadSpan.StreetAddress3.SetState(LoadSpanState.Dirty);
                }
                streetAddress3 = c;
            }
        }

        /// <summary>
        /// During loading, any assignment, even one that differs from the current field, only marks
        /// the slot Loaded. Dirty is reserved for edits made outside loading.
        /// </summary>
        [Auditable("Street Address City", true, false, false, false, 15)]
        public virtual string StreetAddressCity {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddressCity.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddressCity.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddressCity.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddressCity;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddressCity.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddressCity.State == LoadSpanState.NotLoaded || streetAddressCity != c) {
                    LoadSpan.StreetAddressCity.SetState(LoadSpanState.Dirty);
                }
                streetAddressCity = c;
            }
        }

        /// <summary>
        /// The state part of the street address is tracked on its own slot. Editing it does not
        /// affect the mailing address state, which has a separate field and slot.
        /// </summary>
        [Auditable("Street Address State", true, false, false, false, 16)]
        public virtual string StreetAddressState {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddressState.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddressState.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddressState.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddressState;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddressState.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddressState.State == LoadSpanState.NotLoaded || streetAddressState != c) {
                    LoadSpan.StreetAddressState.SetState(LoadSpanState.Dirty);
                }
                streetAddressState = c;
            }
        }

        /// <summary>
        /// Postal codes are kept as trimmed strings, so a code with leading zeros such as "01234"
        /// keeps them exactly.
        /// </summary>
        [Auditable("Street Address ZIP/Postal", true, false, false, false, 17)]
        public virtual string StreetAddressPostalCode {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddressPostalCode.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddressPostalCode.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddressPostalCode.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddressPostalCode;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddressPostalCode.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddressPostalCode.State == LoadSpanState.NotLoaded || streetAddressPostalCode != c) {
                    LoadSpan.StreetAddressPostalCode.SetState(LoadSpanState.Dirty);
                }
                streetAddressPostalCode = c;
            }
        }

        /// <summary>
        /// Country is the last street address part. Like the others, reading it on an existing
        /// entity with a NotLoaded slot triggers a Fill for the whole entity.
        /// </summary>
        [Auditable("Street Address Country", true, false, false, false, 18)]
        public virtual string StreetAddressCountry {
            get {
                if (!IsLoading && !IsNew && LoadSpan.StreetAddressCountry.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.StreetAddressCountry.Load) {
                        LogLazyLoad();
                        loadSpan.StreetAddressCountry.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return streetAddressCountry;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.StreetAddressCountry.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.StreetAddressCountry.State == LoadSpanState.NotLoaded || streetAddressCountry != c) {
                    LoadSpan.StreetAddressCountry.SetState(LoadSpanState.Dirty);
                }
                streetAddressCountry = c;
            }
        }

        /// <summary>
        /// The mailing address repeats the street address steps with its own fields and slots, so
        /// street and mailing parts are loaded and marked Dirty separately.
        /// </summary>
        [Auditable("Mailing Address 1", true, false, false, false, 19)]
        public virtual string MailingAddress1 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddress1.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddress1.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddress1.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddress1;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddress1.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddress1.State == LoadSpanState.NotLoaded || mailingAddress1 != c) {
                    LoadSpan.MailingAddress1.SetState(LoadSpanState.Dirty);
                }
                mailingAddress1 = c;
            }
        }

        /// <summary>
        /// Assigning the same trimmed text that is already stored leaves a Loaded slot untouched,
        /// so repeated saves of unchanged form input do not mark this line Dirty.
        /// </summary>
        [Auditable("Mailing Address 2", true, false, false, false, 20)]
        public virtual string MailingAddress2 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddress2.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddress2.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddress2.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddress2;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddress2.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddress2.State == LoadSpanState.NotLoaded || mailingAddress2 != c) {
                    LoadSpan.MailingAddress2.SetState(LoadSpanState.Dirty);
                }
                mailingAddress2 = c;
            }
        }

        /// <summary>
        /// Like every mailing part, this getter returns the field after any Fill and never returns
        /// null, since the field starts as string.Empty and null assignments are stored as empty.
        /// </summary>
        [Auditable("Mailing Address 3", true, false, false, false, 21)]
        public virtual string MailingAddress3 {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddress3.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddress3.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddress3.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddress3;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddress3.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddress3.State == LoadSpanState.NotLoaded || mailingAddress3 != c) {
                    LoadSpan.MailingAddress3.SetState(LoadSpanState.Dirty);
                }
                mailingAddress3 = c;
            }
        }

        /// <summary>
        /// Example: the stored city is "Springfield" in a Loaded slot. Assigning "Springfield"
        /// keeps it Loaded, and assigning "Springfield " also keeps it Loaded after trimming.
        /// </summary>
        [Auditable("Mailing Address City", true, false, false, false, 22)]
        public virtual string MailingAddressCity {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddressCity.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddressCity.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddressCity.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddressCity;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddressCity.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddressCity.State == LoadSpanState.NotLoaded || mailingAddressCity != c) {
                    LoadSpan.MailingAddressCity.SetState(LoadSpanState.Dirty);
                }
                mailingAddressCity = c;
            }
        }

        /// <summary>
        /// The mailing state part is compared with ordinal string !=, so "ca" and "CA" are
        /// different values here.
        /// </summary>
        [Auditable("Mailing Address State", true, false, false, false, 23)]
        public virtual string MailingAddressState {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddressState.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddressState.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddressState.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddressState;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddressState.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddressState.State == LoadSpanState.NotLoaded || mailingAddressState != c) {
                    LoadSpan.MailingAddressState.SetState(LoadSpanState.Dirty);
                }
                mailingAddressState = c;
            }
        }

        /// <summary>
        /// Postal code comparison is on the trimmed string only. "12345-6789" and "123456789" count
        /// as different values and mark the slot Dirty.
        /// </summary>
        [Auditable("Mailing Address ZIP/Postal", true, false, false, false, 24)]
        public virtual string MailingAddressPostalCode {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddressPostalCode.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddressPostalCode.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddressPostalCode.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddressPostalCode;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddressPostalCode.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddressPostalCode.State == LoadSpanState.NotLoaded || mailingAddressPostalCode != c) {
                    LoadSpan.MailingAddressPostalCode.SetState(LoadSpanState.Dirty);
                }
                mailingAddressPostalCode = c;
            }
        }

        /// <summary>
        /// The last mailing part. Its slot is independent of StreetAddressCountry, so copying the
        /// street country into it marks only this slot Dirty.
        /// </summary>
        [Auditable("Mailing Address Country", true, false, false, false, 25)]
        public virtual string MailingAddressCountry {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MailingAddressCountry.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MailingAddressCountry.Load) {
                        LogLazyLoad();
                        loadSpan.MailingAddressCountry.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return mailingAddressCountry;
            }
            set {
                VerifyIsEditable();
                string c = value == null ? string.Empty : value.Trim();
                if (IsLoading) {
                    LoadSpan.MailingAddressCountry.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.MailingAddressCountry.State == LoadSpanState.NotLoaded || mailingAddressCountry != c) {
                    LoadSpan.MailingAddressCountry.SetState(LoadSpanState.Dirty);
                }
                mailingAddressCountry = c;
            }
        }

        /// <summary>
        /// Booleans are compared directly with !=. Assigning true over a Loaded false marks the
        /// slot Dirty, and assigning false again leaves it Dirty, since the setter never moves a
        /// slot back to Loaded.
        /// </summary>
        [Auditable("Is Vendor", false, false, false, false, 29)]
        public virtual bool IsVendor {
            get {
                if (!IsLoading && !IsNew && LoadSpan.IsVendor.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.IsVendor.Load) {
                        LogLazyLoad();
                        loadSpan.IsVendor.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return isVendor;
            }
            set {
                VerifyIsEditable();
                bool c = value;
                if (IsLoading) {
                    LoadSpan.IsVendor.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.IsVendor.State == LoadSpanState.NotLoaded || isVendor != c) {
                    LoadSpan.IsVendor.SetState(LoadSpanState.Dirty);
                }
                isVendor = c;
            }
        }

        /// <summary>
        /// Reads are the same as for the other scalar fields, but the setter is internal and works
        /// only while the entity is loading.
        /// </summary>
        public virtual bool MemberOfCompanyStructure {
            get {
                if (!IsLoading && !IsNew && LoadSpan.MemberOfCompanyStructure.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.MemberOfCompanyStructure.Load) {
                        LogLazyLoad();
                        loadSpan.MemberOfCompanyStructure.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                return memberOfCompanyStructure;
            }
            internal set {
                // VerifyIsEditable runs first, so a non-editable entity is judged by that call
                // before the loading check. Outside loading the InvalidOperationException is
                // thrown before the assignment, so the field keeps its old value.
                VerifyIsEditable();
                bool c = value;
                if (IsLoading) {
                    LoadSpan.MemberOfCompanyStructure.SetState(LoadSpanState.Loaded);
                } else {
                    throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
                }
                memberOfCompanyStructure = c;
            }
        }

        /// <summary>
        /// An entity reference. Besides the lazy fill, the getter never returns null, and the
        /// setter ties the assigned Customer's load tracking to this company's PrimaryContact
        /// sub-span.
        /// </summary>
        [Auditable("Primary Customer", true, false, 2)]
        public virtual Customer PrimaryContact {
            get {
                if (!IsLoading && !IsNew && LoadSpan.PrimaryContact.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.PrimaryContact.Load) {
                        LogLazyLoad();
                        LoadSpan.PrimaryContact.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                // After any Fill, a contact that is still null is replaced by a new Customer. Its
                // own span is merged into the PrimaryContact sub-span, it is switched to use that
                // sub-span, and it is marked read-only. Later reads return the same placeholder
                // because the field is now set.
                if (primaryContact == null) {
                    primaryContact = new Customer();
                    // Merge receives the placeholder's original span before SetLoadSpan replaces
                    // it. After the swap, the placeholder and this company refer to one shared
                    // sub-span.
                    LoadSpan.PrimaryContact.Merge(primaryContact.LoadSpan);
                    primaryContact.SetLoadSpan(LoadSpan.PrimaryContact);
                    primaryContact.SetReadOnly();
                }
                return primaryContact;
            }
            set {
                VerifyIsEditable();
                Customer c = value;
                if (IsLoading) {
                    LoadSpan.PrimaryContact.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.PrimaryContact.State == LoadSpanState.NotLoaded || primaryContact != c) {
                    LoadSpan.PrimaryContact.SetState(LoadSpanState.Dirty);
                }
                primaryContact = c;
                if (primaryContact != null) {
                    // The merge and swap run only when the child is not already on this company's
                    // sub-span, so reassigning a child read from this property skips the merge.
                    // The child is marked read-only either way.
                    if (primaryContact.LoadSpan != LoadSpan.PrimaryContact) {
                        LoadSpan.PrimaryContact.Merge(primaryContact.LoadSpan);
                        primaryContact.SetLoadSpan(LoadSpan.PrimaryContact);
                    }
                    primaryContact.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Same steps as PrimaryContact for the service level agreement child and its sub-span.
        /// These entity getters set the Load flag through the LoadSpan property instead of the
        /// field, and both refer to the same span object.
        /// </summary>
        [Auditable("Custom SLA", true, false, 26)]
        public virtual ServiceLevelAgreement ServiceLevelAgreement {
            get {
                if (!IsLoading && !IsNew && LoadSpan.ServiceLevelAgreement.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.ServiceLevelAgreement.Load) {
                        LogLazyLoad();
                        LoadSpan.ServiceLevelAgreement.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (serviceLevelAgreement == null) {
                    serviceLevelAgreement = new ServiceLevelAgreement();
                    LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
                    serviceLevelAgreement.SetLoadSpan(LoadSpan.ServiceLevelAgreement);
                    serviceLevelAgreement.SetReadOnly();
                }
                return serviceLevelAgreement;
            }
            set {
                VerifyIsEditable();
                ServiceLevelAgreement c = value;
                if (IsLoading) {
                    LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.ServiceLevelAgreement.State == LoadSpanState.NotLoaded || serviceLevelAgreement != c) {
                    LoadSpan.ServiceLevelAgreement.SetState(LoadSpanState.Dirty);
                }
                serviceLevelAgreement = c;
                if (serviceLevelAgreement != null) {
                    if (serviceLevelAgreement.LoadSpan != LoadSpan.ServiceLevelAgreement) {
                        LoadSpan.ServiceLevelAgreement.Merge(serviceLevelAgreement.LoadSpan);
                        serviceLevelAgreement.SetLoadSpan(LoadSpan.ServiceLevelAgreement);
                    }
                    serviceLevelAgreement.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// ApprovalCycle and PurchasingApprovalCycle share a type but use separate fields and
        /// separate sub-spans, so assigning one never changes the other's state.
        /// </summary>
        [Auditable("Approval Cycle", true, false, 27)]
        public virtual ApprovalCycle ApprovalCycle {
            get {
                if (!IsLoading && !IsNew && LoadSpan.ApprovalCycle.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.ApprovalCycle.Load) {
                        LogLazyLoad();
                        LoadSpan.ApprovalCycle.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                // A placeholder ApprovalCycle is created even for a new entity, because this block
                // runs whether or not Fill was called above.
                if (approvalCycle == null) {
                    approvalCycle = new ApprovalCycle();
                    LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                    approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
                    approvalCycle.SetReadOnly();
                }
                return approvalCycle;
            }
            set {
                VerifyIsEditable();
                ApprovalCycle c = value;
                if (IsLoading) {
                    LoadSpan.ApprovalCycle.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.ApprovalCycle.State == LoadSpanState.NotLoaded || approvalCycle != c) {
                    LoadSpan.ApprovalCycle.SetState(LoadSpanState.Dirty);
                }
                approvalCycle = c;
                if (approvalCycle != null) {
                    if (approvalCycle.LoadSpan != LoadSpan.ApprovalCycle) {
                        LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
                        approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
                    }
                    approvalCycle.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// The purchasing approval cycle is tracked on its own sub-span, PurchasingApprovalCycle,
        /// even though it holds the same entity type as ApprovalCycle.
        /// </summary>
        [Auditable("Purchasing Approval Cycle", true, false, 30)]
        public virtual ApprovalCycle PurchasingApprovalCycle {
            get {
                if (!IsLoading && !IsNew && LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.PurchasingApprovalCycle.Load) {
                        LogLazyLoad();
                        LoadSpan.PurchasingApprovalCycle.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                // The placeholder is created after the Fill call, so it also covers loading
                // entities, where Fill is skipped. A loader that reads this property mid-load
                // therefore receives a placeholder rather than null.
                if (purchasingApprovalCycle == null) {
                    purchasingApprovalCycle = new ApprovalCycle();
                    LoadSpan.PurchasingApprovalCycle.Merge(purchasingApprovalCycle.LoadSpan);
                    purchasingApprovalCycle.SetLoadSpan(LoadSpan.PurchasingApprovalCycle);
                    purchasingApprovalCycle.SetReadOnly();
                }
                return purchasingApprovalCycle;
            }
            set {
                VerifyIsEditable();
                ApprovalCycle c = value;
                if (IsLoading) {
                    LoadSpan.PurchasingApprovalCycle.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.NotLoaded || purchasingApprovalCycle != c) {
                    LoadSpan.PurchasingApprovalCycle.SetState(LoadSpanState.Dirty);
                }
                purchasingApprovalCycle = c;
                if (purchasingApprovalCycle != null) {
                    if (purchasingApprovalCycle.LoadSpan != LoadSpan.PurchasingApprovalCycle) {
                        LoadSpan.PurchasingApprovalCycle.Merge(purchasingApprovalCycle.LoadSpan);
                        purchasingApprovalCycle.SetLoadSpan(LoadSpan.PurchasingApprovalCycle);
                    }
                    purchasingApprovalCycle.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Primary group link. Assigning a Group that already uses this company's PrimaryGroup
        /// sub-span only re-marks it read-only.
        /// </summary>
        [Auditable("Primary Group", false, false, 8)]
        public virtual Group PrimaryGroup {
            get {
                if (!IsLoading && !IsNew && LoadSpan.PrimaryGroup.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.PrimaryGroup.Load) {
                        LogLazyLoad();
                        LoadSpan.PrimaryGroup.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (primaryGroup == null) {
                    primaryGroup = new Group();
                    LoadSpan.PrimaryGroup.Merge(primaryGroup.LoadSpan);
                    primaryGroup.SetLoadSpan(LoadSpan.PrimaryGroup);
                    primaryGroup.SetReadOnly();
                }
                return primaryGroup;
            }
            set {
                VerifyIsEditable();
                Group c = value;
                if (IsLoading) {
                    LoadSpan.PrimaryGroup.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.PrimaryGroup.State == LoadSpanState.NotLoaded || primaryGroup != c) {
                    LoadSpan.PrimaryGroup.SetState(LoadSpanState.Dirty);
                }
                primaryGroup = c;
                // A Group assigned during loading is still merged onto the sub-span and marked
                // read-only; only the slot's state differs, Loaded instead of Dirty.
                if (primaryGroup != null) {
                    if (primaryGroup.LoadSpan != LoadSpan.PrimaryGroup) {
                        LoadSpan.PrimaryGroup.Merge(primaryGroup.LoadSpan);
                        primaryGroup.SetLoadSpan(LoadSpan.PrimaryGroup);
                    }
                    primaryGroup.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Cost center link, following the same placeholder, merge and read-only steps as the other
        /// entity properties.
        /// </summary>
        [Auditable("Cost Center", false, false, 31)]
        public virtual CostCenter CostCenter {
            get {
                if (!IsLoading && !IsNew && LoadSpan.CostCenter.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.CostCenter.Load) {
                        LogLazyLoad();
                        LoadSpan.CostCenter.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                // Once created, the placeholder stays in the field. Later assignments replace it,
                // and assigning null brings back a fresh placeholder on the next read.
                if (costCenter == null) {
                    costCenter = new CostCenter();
                    LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
                    costCenter.SetLoadSpan(LoadSpan.CostCenter);
                    costCenter.SetReadOnly();
                }
                return costCenter;
            }
            set {
                VerifyIsEditable();
                CostCenter c = value;
                if (IsLoading) {
                    LoadSpan.CostCenter.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.CostCenter.State == LoadSpanState.NotLoaded || costCenter != c) {
                    LoadSpan.CostCenter.SetState(LoadSpanState.Dirty);
                }
                costCenter = c;
                if (costCenter != null) {
                    if (costCenter.LoadSpan != LoadSpan.CostCenter) {
                        LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
                        costCenter.SetLoadSpan(LoadSpan.CostCenter);
                    }
                    costCenter.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Job function link. Its read-only status is also reapplied by SetReadOnly below whenever
        /// the field is non-null.
        /// </summary>
        [Auditable("Job Function", false, false, 32)]
        public virtual JobFunction JobFunction {
            get {
                if (!IsLoading && !IsNew && LoadSpan.JobFunction.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.JobFunction.Load) {
                        LogLazyLoad();
                        LoadSpan.JobFunction.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (jobFunction == null) {
                    jobFunction = new JobFunction();
                    LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
                    jobFunction.SetLoadSpan(LoadSpan.JobFunction);
                    jobFunction.SetReadOnly();
                }
                return jobFunction;
            }
            set {
                VerifyIsEditable();
                JobFunction c = value;
                if (IsLoading) {
                    LoadSpan.JobFunction.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.JobFunction.State == LoadSpanState.NotLoaded || jobFunction != c) {
                    LoadSpan.JobFunction.SetState(LoadSpanState.Dirty);
                }
                // The field is assigned before the merge so that the null check and the span
                // comparison below act on the new child, not the old one.
                jobFunction = c;
                if (jobFunction != null) {
                    if (jobFunction.LoadSpan != LoadSpan.JobFunction) {
                        LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
                        jobFunction.SetLoadSpan(LoadSpan.JobFunction);
                    }
                    jobFunction.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Parent is itself a Company, so its sub-span LoadSpan.Parent is passed to a Company's
        /// SetLoadSpan, which takes a CompanyLoadSpan.
        /// </summary>
        [Auditable("Parent Company", false, false, 36)]
        public virtual Company Parent {
            get {
                if (!IsLoading && !IsNew && LoadSpan.Parent.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.Parent.Load) {
                        LogLazyLoad();
                        LoadSpan.Parent.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (parent == null) {
                    // A company without a parent gets a placeholder Company. Because each level's
                    // getter does the same, chained reads such as company.Parent.Parent never meet
                    // null.
                    parent = new Company();
                    LoadSpan.Parent.Merge(parent.LoadSpan);
                    parent.SetLoadSpan(LoadSpan.Parent);
                    parent.SetReadOnly();
                }
                return parent;
            }
            set {
                VerifyIsEditable();
                Company c = value;
                if (IsLoading) {
                    LoadSpan.Parent.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Parent.State == LoadSpanState.NotLoaded || parent != c) {
                    LoadSpan.Parent.SetState(LoadSpanState.Dirty);
                }
                parent = c;
                if (parent != null) {
                    if (parent.LoadSpan != LoadSpan.Parent) {
                        // After the swap the parent company uses this company's Parent sub-span as
                        // its own LoadSpan, so its property slots are the ones recorded under that
                        // sub-span.
                        LoadSpan.Parent.Merge(parent.LoadSpan);
                        parent.SetLoadSpan(LoadSpan.Parent);
                    }
                    parent.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Label for the company relationship, handled with the same placeholder and shared
        /// sub-span steps.
        /// </summary>
        [Auditable("Company Relationship Label", false, false, 39)]
        public virtual CompanyRelationshipLabel CompanyRelationshipLabel {
            get {
                if (!IsLoading && !IsNew && LoadSpan.CompanyRelationshipLabel.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.CompanyRelationshipLabel.Load) {
                        LogLazyLoad();
                        LoadSpan.CompanyRelationshipLabel.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (companyRelationshipLabel == null) {
                    companyRelationshipLabel = new CompanyRelationshipLabel();
                    LoadSpan.CompanyRelationshipLabel.Merge(companyRelationshipLabel.LoadSpan);
                    companyRelationshipLabel.SetLoadSpan(LoadSpan.CompanyRelationshipLabel);
                    companyRelationshipLabel.SetReadOnly();
                }
                return companyRelationshipLabel;
            }
            set {
                VerifyIsEditable();
                CompanyRelationshipLabel c = value;
                if (IsLoading) {
                    LoadSpan.CompanyRelationshipLabel.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.CompanyRelationshipLabel.State == LoadSpanState.NotLoaded || companyRelationshipLabel != c) {
                    LoadSpan.CompanyRelationshipLabel.SetState(LoadSpanState.Dirty);
                }
                // Assigning the label that is already held, with a Loaded slot, leaves the state
                // unchanged, but the label is still marked read-only again.
                companyRelationshipLabel = c;
                if (companyRelationshipLabel != null) {
                    if (companyRelationshipLabel.LoadSpan != LoadSpan.CompanyRelationshipLabel) {
                        LoadSpan.CompanyRelationshipLabel.Merge(companyRelationshipLabel.LoadSpan);
                        companyRelationshipLabel.SetLoadSpan(LoadSpan.CompanyRelationshipLabel);
                    }
                    companyRelationshipLabel.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Associated configuration item link, the last entity property that SetReadOnly cascades
        /// to.
        /// </summary>
        [Auditable("Associated Configuration Item", false, false, 34)]
        public virtual ConfigurationItem AssociatedConfigurationItem {
            get {
                if (!IsLoading && !IsNew && LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.NotLoaded) {
                    if (!LoadSpan.AssociatedConfigurationItem.Load) {
                        LogLazyLoad();
                        LoadSpan.AssociatedConfigurationItem.Load = true;
                    }
                    CompanyService.Fill((Company)this);
                }
                if (associatedConfigurationItem == null) {
                    associatedConfigurationItem = new ConfigurationItem();
                    LoadSpan.AssociatedConfigurationItem.Merge(associatedConfigurationItem.LoadSpan);
                    associatedConfigurationItem.SetLoadSpan(LoadSpan.AssociatedConfigurationItem);
                    associatedConfigurationItem.SetReadOnly();
                }
                return associatedConfigurationItem;
            }
            set {
                VerifyIsEditable();
                ConfigurationItem c = value;
                if (IsLoading) {
                    LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.NotLoaded || associatedConfigurationItem != c) {
                    LoadSpan.AssociatedConfigurationItem.SetState(LoadSpanState.Dirty);
                }
                associatedConfigurationItem = c;
                // A ConfigurationItem assigned from another holder still carries that holder's
                // span. Here it is merged into this company's sub-span and then switched over to
                // it.
                if (associatedConfigurationItem != null) {
                    if (associatedConfigurationItem.LoadSpan != LoadSpan.AssociatedConfigurationItem) {
                        LoadSpan.AssociatedConfigurationItem.Merge(associatedConfigurationItem.LoadSpan);
                        associatedConfigurationItem.SetLoadSpan(LoadSpan.AssociatedConfigurationItem);
                    }
                    associatedConfigurationItem.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Unlike the constructor, this stores the given span object itself. That is how an entity
        /// ends up sharing its holder's sub-span, the step the entity properties above apply to
        /// their children. null is rejected with ArgumentNullException naming loadSpan.
        /// </summary>
        internal void SetLoadSpan(CompanyLoadSpan loadSpan) {
            if (loadSpan == null) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Marks the base entity read-only, then cascades to each of the ten entity fields that is
        /// currently non-null. Children not yet created are skipped, but a placeholder made later
        /// by a getter is marked read-only at that point anyway.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if (primaryContact != null) {
                primaryContact.SetReadOnly();
            }
            if (serviceLevelAgreement != null) {
                serviceLevelAgreement.SetReadOnly();
            }
            if (approvalCycle != null) {
                approvalCycle.SetReadOnly();
            }
            if (purchasingApprovalCycle != null) {
                purchasingApprovalCycle.SetReadOnly();
            }
            if (primaryGroup != null) {
                primaryGroup.SetReadOnly();
            }
            if (costCenter != null) {
                costCenter.SetReadOnly();
            }
            if (jobFunction != null) {
                jobFunction.SetReadOnly();
            }
            // parent is a Company, so this runs the same override on it. The call continues
            // through that company's own children and through its parent in turn.
            if (parent != null) {
                parent.SetReadOnly();
            }
            if (companyRelationshipLabel != null) {
                companyRelationshipLabel.SetReadOnly();
            }
            if (associatedConfigurationItem != null) {
                associatedConfigurationItem.SetReadOnly();
            }
        }
    }
}
