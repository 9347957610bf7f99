/*
 * Holds a notification tied to a purchase: creation time, message text, purchase number, event
 * kind, and three related entities (the purchase, an author and an initiating representative).
 * Scalar properties load lazily through PurchaseNotificationService.Fill and track Loaded or Dirty
 * state in a PurchaseNotificationLoadSpan the same way as PurchaseCustomNumberConfigBase.
 * Related-entity getters never return null: when none is held, they substitute a read-only
 * placeholder wired to this entity's nested span entry. Setters attach each assigned entity to
 * that nested entry and make it read-only. SetReadOnly passes read-only status down to whichever
 * related entities are present.
 */
namespace Fenvolia.cSupport.Entities.Generated {
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;

    /// <summary>
    /// This object represents the properties and methods of a PurchaseNotification.
    /// </summary>
    public abstract class PurchaseNotificationBase : EntityBase {
        /// <summary>
        /// Initializes a new PurchaseNotificationBase instance.
        /// </summary>
        public PurchaseNotificationBase()
            : this(0) {
        }

        /// <summary>
        /// The private field for <see cref="Purchase" />.
        /// </summary>
        protected Purchase purchase;

        /// <summary>
        /// The private field for <see cref="Author" />.
        /// </summary>
        protected SupportRepresentative author;

        /// <summary>
        /// The private field for <see cref="InitiatingSupportRep" />.
        /// </summary>
        protected SupportRepresentative initiatingSupportRep;

        /// <summary>
        /// The private field for <see cref="DateCreated" />.
        /// </summary>
        protected DateTime dateCreated = DateTime.MinValue;

        /// <summary>
        /// The private field for <see cref="Message" />.
        /// </summary>
        protected string message = string.Empty;

        /// <summary>
        /// The private field for <see cref="PurchaseNumber" />.
        /// </summary>
        protected string purchaseNumber = string.Empty;

        /// <summary>
        /// The private field for the <see cref="LoadSpan" />.
        /// </summary>
        private PurchaseNotificationLoadSpan loadSpan;

        /// <summary>
        /// The private field for <see cref="PurchaseEvent" />.
        /// </summary>
        protected PurchaseNotificationEvent purchaseEvent = ((PurchaseNotificationEvent)(0));

        /// <summary>
        /// Initializes a new PurchaseNotificationBase instance.
        /// </summary>
        public PurchaseNotificationBase(int identifier)
            : this(identifier, null) {
        }

        #region LoadSpan

        /// <summary>
        /// Gets or sets the DateCreated.
        /// </summary>
        /// <value>The DateCreated.</value>
        public virtual DateTime DateCreated {
            // Same lazy-load steps as the other scalar getters, calling
            // PurchaseNotificationService.Fill; the cast requires the runtime type to be
            // PurchaseNotification or derived from it.
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.DateCreated.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.DateCreated.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.DateCreated.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                // DateTime.MinValue until the field is filled or assigned.
                return this.dateCreated;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.DateCreated.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.DateCreated.State == LoadSpanState.NotLoaded) || (this.dateCreated != changedValue)) {
                    // Assigning a time on an unloaded notification marks it Dirty even if the time
                    // equals MinValue.
                    this.LoadSpan.DateCreated.SetState(LoadSpanState.Dirty);
                }
                this.dateCreated = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the Message.
        /// </summary>
        /// <value>The Message.</value>
        public virtual string Message {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.Message.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.Message.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.Message.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                return this.message;
            }
            set {
                this.VerifyIsEditable();
                // Message text is trimmed and null becomes empty, so a message of only spaces is
                // stored as the empty string.
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.Message.State == LoadSpanState.NotLoaded) || (this.message != changedValue)) {
                    this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
                }
                this.message = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the PurchaseNumber.
        /// </summary>
        /// <value>The PurchaseNumber.</value>
        public virtual string PurchaseNumber {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.PurchaseNumber.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PurchaseNumber.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                return this.purchaseNumber;
            }
            set {
                this.VerifyIsEditable();
                // Purchase numbers are trimmed before the comparison, so assigning " P-1 " over a
                // Loaded "P-1" is not a change.
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.PurchaseNumber.State == LoadSpanState.NotLoaded) || (this.purchaseNumber != changedValue)) {
                    this.LoadSpan.PurchaseNumber.SetState(LoadSpanState.Dirty);
                }
                this.purchaseNumber = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the PurchaseEvent.
        /// </summary>
        /// <value>The PurchaseEvent.</value>
        public virtual PurchaseNotificationEvent PurchaseEvent {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.PurchaseEvent.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.PurchaseEvent.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PurchaseEvent.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                // A new entity returns the enum value 0 from the initializer, which is also the
                // default the field would have without it.
                return this.purchaseEvent;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.PurchaseEvent.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.PurchaseEvent.State == LoadSpanState.NotLoaded) || (this.purchaseEvent != changedValue)) {
                    this.LoadSpan.PurchaseEvent.SetState(LoadSpanState.Dirty);
                }
                this.purchaseEvent = changedValue;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the Purchase.
        /// </summary>
        /// <value>The Purchase.</value>
        public virtual Purchase Purchase {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.Purchase.State == LoadSpanState.NotLoaded)) {
                    if (!LoadSpan.Purchase.Load) {
                        LogLazyLoad();
                        LoadSpan.Purchase.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                // When no purchase is held, including after null was assigned, an empty Purchase
                // is created and stored, so later reads return that same placeholder instead of
                // null.
                if (purchase == null) {
                    purchase = new Purchase();
                    // Order matters: the placeholder's own span is handed to Merge before
                    // SetLoadSpan replaces it with the nested entry; swapping the two would pass
                    // the nested entry to its own Merge.
                    LoadSpan.Purchase.Merge(purchase.LoadSpan);
                    purchase.SetLoadSpan(LoadSpan.Purchase);
                    // The placeholder is made read-only, as is every purchase this property stores
                    // through its setter.
                    purchase.SetReadOnly();
                }
                return purchase;
            }
            set {
                // Unlike the string setters, no normalization applies; the reference is stored as
                // given.
                VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    LoadSpan.Purchase.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.Purchase.State == LoadSpanState.NotLoaded) || (purchase != changedValue)) {
                    // Without an operator overload on Purchase, != compares references, so a
                    // different instance for the same record still marks the entry Dirty.
                    LoadSpan.Purchase.SetState(LoadSpanState.Dirty);
                }
                purchase = changedValue;
                if (purchase != null) {
                    // Only an entity not already using the nested entry is merged and re-pointed,
                    // so assigning the same object twice doesn't merge the entry into itself.
                    if (purchase.LoadSpan != LoadSpan.Purchase) {
                        LoadSpan.Purchase.Merge(purchase.LoadSpan);
                        purchase.SetLoadSpan(LoadSpan.Purchase);
                    }
                    // The assigned object itself is switched to read-only, so the caller's
                    // reference is affected too, including when it was already attached.
                    purchase.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Author.
        /// </summary>
        /// <value>The Author.</value>
        public virtual SupportRepresentative Author {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.Author.State == LoadSpanState.NotLoaded)) {
                    if (!LoadSpan.Author.Load) {
                        LogLazyLoad();
                        LoadSpan.Author.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                // Same placeholder steps as Purchase, using a SupportRepresentative wired to the
                // Author entry.
                if (author == null) {
                    author = new SupportRepresentative();
                    LoadSpan.Author.Merge(author.LoadSpan);
                    author.SetLoadSpan(LoadSpan.Author);
                    author.SetReadOnly();
                }
                return author;
            }
            set {
                VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    LoadSpan.Author.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.Author.State == LoadSpanState.NotLoaded) || (author != changedValue)) {
                    LoadSpan.Author.SetState(LoadSpanState.Dirty);
                }
                // Assigning null clears the field without touching any span; the next Author read
                // creates a fresh placeholder.
                author = changedValue;
                if (author != null) {
                    if (author.LoadSpan != LoadSpan.Author) {
                        LoadSpan.Author.Merge(author.LoadSpan);
                        author.SetLoadSpan(LoadSpan.Author);
                    }
                    author.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Gets or sets the InitiatingSupportRep.
        /// </summary>
        /// <value>The InitiatingSupportRep.</value>
        public virtual SupportRepresentative InitiatingSupportRep {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded)) {
                    if (!LoadSpan.InitiatingSupportRep.Load) {
                        LogLazyLoad();
                        LoadSpan.InitiatingSupportRep.Load = true;
                    }
                    PurchaseNotificationService.Fill((PurchaseNotification)this);
                }
                if (initiatingSupportRep == null) {
                    initiatingSupportRep = new SupportRepresentative();
                    LoadSpan.InitiatingSupportRep.Merge(initiatingSupportRep.LoadSpan);
                    initiatingSupportRep.SetLoadSpan(LoadSpan.InitiatingSupportRep);
                    initiatingSupportRep.SetReadOnly();
                }
                return initiatingSupportRep;
            }
            set {
                VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Loaded);
                }
                else if ((LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded) || (initiatingSupportRep != changedValue)) {
                    LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Dirty);
                }
                initiatingSupportRep = changedValue;
                if (initiatingSupportRep != null) {
                    // This property has its own nested entry; if that entry and Author's are
                    // distinct objects, one SupportRepresentative assigned to both ends up
                    // pointing at whichever entry was set last.
                    if (initiatingSupportRep.LoadSpan != LoadSpan.InitiatingSupportRep) {
                        LoadSpan.InitiatingSupportRep.Merge(initiatingSupportRep.LoadSpan);
                        initiatingSupportRep.SetLoadSpan(LoadSpan.InitiatingSupportRep);
                    }
                    initiatingSupportRep.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Gets the load span for this object.
        /// </summary>
        public PurchaseNotificationLoadSpan LoadSpan {
            // Creates a span only if the field is still null, which can happen only before the
            // constructor body below has run.
            get {
                if (this.loadSpan == null) {
                    this.loadSpan = new PurchaseNotificationLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// Initializes a new PurchaseNotificationBase instance.
        /// </summary>
        /// <param name="identifier">
        /// The primary key of the record.
        /// </param>
        /// <param name="purchaseNotificationLoadSpan">
        /// The load span to use.
        /// </param>
        public PurchaseNotificationBase(int identifier, PurchaseNotificationLoadSpan purchaseNotificationLoadSpan)
            : base(identifier) {
            // A null argument gives a fresh span; otherwise a separate span object is built from
            // the given one rather than storing it.
            if (purchaseNotificationLoadSpan == null) {
                this.loadSpan = new PurchaseNotificationLoadSpan(false);
            }
            else {
                this.loadSpan = new PurchaseNotificationLoadSpan(purchaseNotificationLoadSpan);
            }
        }

        #region Load span

        /// <summary>
        /// Set the load span for this object.
        /// </summary>
        /// <param name="loadSpan">
        /// The load span to associate with this object.
        /// </param>
        internal void SetLoadSpan(PurchaseNotificationLoadSpan loadSpan) {
            // Null is rejected; a non-null span is stored as the same instance, shared with the
            // caller.
            if (loadSpan == null) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        #endregion

        /// <summary>
        /// Marks this entity read-only first, then each related entity that is present. The fields
        /// are read directly instead of through the getters, so no lazy load runs and no
        /// placeholder is created for a null field.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if (this.purchase != null) {
                this.purchase.SetReadOnly();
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
