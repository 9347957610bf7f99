/*
 * Holds a set of configuration values: on/off switches, sequence bounds with the last number and
 * date, prefix and suffix parts with their separators and types, and a label. The fields are read
 * lazily and tracked for edits. Each property uses its own entry in a shared
 * PurchaseCustomNumberConfigLoadSpan. A getter on an entity that is neither new nor loading calls
 * PurchaseCustomNumberConfigService.Fill while that entry is NotLoaded. A setter marks the entry
 * Loaded during a load or Dirty otherwise. Every constructor ends in the two-argument one, which
 * gives the entity its span, and SetLoadSpan can later replace that span.
 */
namespace Fenvolia.cSupport.Entities.Generated {
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;

    /// <summary>
    /// This object represents the properties and methods of a PurchaseCustomNumberConfig.
    /// </summary>
    public abstract class PurchaseCustomNumberConfigBase : EntityBase {
        /// <summary>
        /// Initializes a new PurchaseCustomNumberConfigBase instance.
        /// </summary>
        public PurchaseCustomNumberConfigBase()
            : this(0) {
        }

        /// <summary>
        /// The private field for <see cref="Enable" />.
        /// </summary>
        protected bool enable;

        /// <summary>
        /// The private field for <see cref="AutoGenerate" />.
        /// </summary>
        protected bool autoGenerate;

        /// <summary>
        /// The private field for <see cref="RequireOnSave" />.
        /// </summary>
        protected bool requireOnSave;

        /// <summary>
        /// The private field for <see cref="ReadOnlyOnceSaved" />.
        /// </summary>
        protected bool readOnlyOnceSaved;

        /// <summary>
        /// The private field for <see cref="SequenceStart" />.
        /// </summary>
        protected int sequenceStart;

        /// <summary>
        /// The private field for <see cref="SequenceEnd" />.
        /// </summary>
        protected int sequenceEnd;

        /// <summary>
        /// The private field for <see cref="LastSequenceNumber" />.
        /// </summary>
        protected int lastSequenceNumber;

        /// <summary>
        /// The private field for <see cref="RestartSequence" />.
        /// </summary>
        protected bool restartSequence;

        /// <summary>
        /// The private field for <see cref="CustomPrefix" />.
        /// </summary>
        protected string customPrefix = string.Empty;

        /// <summary>
        /// The private field for <see cref="CustomSuffix" />.
        /// </summary>
        protected string customSuffix = string.Empty;

        /// <summary>
        /// The private field for <see cref="PrefixSeparator" />.
        /// </summary>
        protected string prefixSeparator = string.Empty;

        /// <summary>
        /// The private field for <see cref="SuffixSeparator" />.
        /// </summary>
        protected string suffixSeparator = string.Empty;

        /// <summary>
        /// The private field for <see cref="LastSequenceDate" />.
        /// </summary>
        protected DateTime lastSequenceDate = DateTime.MinValue;

        /// <summary>
        /// The private field for <see cref="CustomLabel" />.
        /// </summary>
        protected string customLabel = string.Empty;

        /// <summary>
        /// The private field for the <see cref="LoadSpan" />.
        /// </summary>
        private PurchaseCustomNumberConfigLoadSpan loadSpan;

        /// <summary>
        /// The private field for <see cref="PrefixType" />.
        /// </summary>
        protected CustomNumberFixTypes prefixType = ((CustomNumberFixTypes)(-1));

        /// <summary>
        /// The private field for <see cref="SuffixType" />.
        /// </summary>
        protected CustomNumberFixTypes suffixType = ((CustomNumberFixTypes)(-1));

        /// <summary>
        /// Initializes a new PurchaseCustomNumberConfigBase instance.
        /// </summary>
        public PurchaseCustomNumberConfigBase(int identifier)
            : this(identifier, null) {
        }

        #region LoadSpan

        /// <summary>
        /// Gets or sets the Enable.
        /// </summary>
        /// <value>The Enable.</value>
        public virtual bool Enable {
            // Returns the cached field, first asking the service to fill the entity when this
            // entry has not been loaded yet; every scalar getter below repeats these steps,
            // differing only in the span entry and field used.
            get {
                // Fill is skipped in three cases: while IsLoading is true, so reads made during a
                // load don't start another load; when the entity IsNew, so its in-memory defaults
                // are returned; and once the entry has left NotLoaded, whether it is now Loaded or
                // Dirty.
                if (!IsLoading && !IsNew && (this.LoadSpan.Enable.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.Enable.Load) {
                        // Logging happens only while the entry's Load flag is still off, so
                        // repeated reads of a field that stays NotLoaded call Fill each time but
                        // log once.
                        this.LogLazyLoad();
                        // The private field is used directly here; it is non-null because the
                        // LoadSpan getter read on the lines above creates it when missing.
                        this.loadSpan.Enable.Load = true;
                    }
                    // The cast throws InvalidCastException if the runtime type is not
                    // PurchaseCustomNumberConfig or derived from it. After Fill returns, the field
                    // is read whatever the entry's new state is; if Fill leaves the entry
                    // NotLoaded, the next read calls Fill again.
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                // For a new entity this is the initializer value, false.
                return this.enable;
            }
            // Every setter follows the same order: editability check, normalization of the
            // incoming value, span state update, then the assignment.
            set {
                // Runs before the span or the field is touched, so if it throws, neither changes.
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    // Values assigned during a load are recorded as Loaded rather than as edits,
                    // and this overrides a Dirty state the entry had before.
                    this.LoadSpan.Enable.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.Enable.State == LoadSpanState.NotLoaded) || (this.enable != changedValue)) {
                    // Dirty is set whenever the entry was never loaded, even if the value matches:
                    // on an unloaded entity whose field is false, setting Enable to false still
                    // marks it Dirty, since no stored value has been read to compare against.
                    this.LoadSpan.Enable.SetState(LoadSpanState.Dirty);
                }
                // The field is written in every branch, including an unchanged value on a Loaded
                // entry, which leaves the state as it was.
                this.enable = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the AutoGenerate.
        /// </summary>
        /// <value>The AutoGenerate.</value>
        public virtual bool AutoGenerate {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.AutoGenerate.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.AutoGenerate.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.AutoGenerate.Load = true;
                    }
                    // Fill is passed the whole entity rather than a single field; any entry it
                    // moves out of NotLoaded will not trigger Fill again from its own getter.
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.autoGenerate;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.AutoGenerate.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.AutoGenerate.State == LoadSpanState.NotLoaded) || (this.autoGenerate != changedValue)) {
                    // No branch returns an entry from Dirty to Loaded outside a load: changing
                    // AutoGenerate from false to true and back to false leaves it Dirty.
                    this.LoadSpan.AutoGenerate.SetState(LoadSpanState.Dirty);
                }
                this.autoGenerate = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the RequireOnSave.
        /// </summary>
        /// <value>The RequireOnSave.</value>
        public virtual bool RequireOnSave {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.RequireOnSave.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.RequireOnSave.Load) {
                        // The Load flag is raised before Fill runs, and this getter never lowers
                        // it, so it stays on after the entry becomes Loaded.
                        this.LogLazyLoad();
                        this.loadSpan.RequireOnSave.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.requireOnSave;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.RequireOnSave.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.RequireOnSave.State == LoadSpanState.NotLoaded) || (this.requireOnSave != changedValue)) {
                    this.LoadSpan.RequireOnSave.SetState(LoadSpanState.Dirty);
                }
                this.requireOnSave = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the ReadOnlyOnceSaved.
        /// </summary>
        /// <value>The ReadOnlyOnceSaved.</value>
        public virtual bool ReadOnlyOnceSaved {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.ReadOnlyOnceSaved.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.ReadOnlyOnceSaved.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.readOnlyOnceSaved;
            }
            set {
                // VerifyIsEditable also guards writes made during a load, because it runs before
                // the IsLoading test.
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.NotLoaded) || (this.readOnlyOnceSaved != changedValue)) {
                    this.LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpanState.Dirty);
                }
                this.readOnlyOnceSaved = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the CustomPrefix.
        /// </summary>
        /// <value>The CustomPrefix.</value>
        public virtual string CustomPrefix {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.CustomPrefix.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.CustomPrefix.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.CustomPrefix.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.customPrefix;
            }
            set {
                this.VerifyIsEditable();
                // Incoming text is normalized before any comparison: null becomes the empty string
                // and surrounding whitespace is removed, so "  AB " is stored as "AB".
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.CustomPrefix.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.CustomPrefix.State == LoadSpanState.NotLoaded) || (this.customPrefix != changedValue)) {
                    // The test uses the normalized value: with "AB" already Loaded, assigning " AB
                    // " leaves the state Loaded, while assigning null stores "" and marks it
                    // Dirty. String != is ordinal and case-sensitive, so "ab" counts as a change.
                    this.LoadSpan.CustomPrefix.SetState(LoadSpanState.Dirty);
                }
                this.customPrefix = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the CustomSuffix.
        /// </summary>
        /// <value>The CustomSuffix.</value>
        public virtual string CustomSuffix {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.CustomSuffix.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.CustomSuffix.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.CustomSuffix.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.customSuffix;
            }
            set {
                this.VerifyIsEditable();
                // Because null becomes the empty string here and the field starts as string.Empty,
                // assignments through this setter never leave the field null.
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.CustomSuffix.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.CustomSuffix.State == LoadSpanState.NotLoaded) || (this.customSuffix != changedValue)) {
                    this.LoadSpan.CustomSuffix.SetState(LoadSpanState.Dirty);
                }
                this.customSuffix = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the PrefixSeparator.
        /// </summary>
        /// <value>The PrefixSeparator.</value>
        public virtual string PrefixSeparator {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.PrefixSeparator.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.PrefixSeparator.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PrefixSeparator.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.prefixSeparator;
            }
            set {
                this.VerifyIsEditable();
                // Trimming applies to separators too: a separator made only of whitespace, such as
                // a single space, is stored as the empty string.
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.PrefixSeparator.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.PrefixSeparator.State == LoadSpanState.NotLoaded) || (this.prefixSeparator != changedValue)) {
                    this.LoadSpan.PrefixSeparator.SetState(LoadSpanState.Dirty);
                }
                this.prefixSeparator = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the SuffixSeparator.
        /// </summary>
        /// <value>The SuffixSeparator.</value>
        public virtual string SuffixSeparator {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.SuffixSeparator.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.SuffixSeparator.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.SuffixSeparator.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.suffixSeparator;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.SuffixSeparator.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.SuffixSeparator.State == LoadSpanState.NotLoaded) || (this.suffixSeparator != changedValue)) {
                    // Same normalization and change test as PrefixSeparator: replacing a Loaded
                    // "-" with " - " counts as no change once trimmed.
                    this.LoadSpan.SuffixSeparator.SetState(LoadSpanState.Dirty);
                }
                this.suffixSeparator = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the SequenceStart.
        /// </summary>
        /// <value>The SequenceStart.</value>
        public virtual int SequenceStart {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.SequenceStart.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.SequenceStart.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.SequenceStart.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.sequenceStart;
            }
            set {
                this.VerifyIsEditable();
                // Integers are stored as given; no bounds are checked here, so negative values or
                // a start above SequenceEnd are accepted.
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.SequenceStart.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.SequenceStart.State == LoadSpanState.NotLoaded) || (this.sequenceStart != changedValue)) {
                    this.LoadSpan.SequenceStart.SetState(LoadSpanState.Dirty);
                }
                this.sequenceStart = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the SequenceEnd.
        /// </summary>
        /// <value>The SequenceEnd.</value>
        public virtual int SequenceEnd {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.SequenceEnd.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.SequenceEnd.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.SequenceEnd.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.sequenceEnd;
            }
            set {
                this.VerifyIsEditable();
                // Likewise accepts any int; this class enforces no relation to SequenceStart or
                // LastSequenceNumber.
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.SequenceEnd.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.SequenceEnd.State == LoadSpanState.NotLoaded) || (this.sequenceEnd != changedValue)) {
                    this.LoadSpan.SequenceEnd.SetState(LoadSpanState.Dirty);
                }
                this.sequenceEnd = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the LastSequenceDate.
        /// </summary>
        /// <value>The LastSequenceDate.</value>
        public virtual DateTime LastSequenceDate {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.LastSequenceDate.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.LastSequenceDate.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.LastSequenceDate.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                // A new entity, or one read while loading, returns DateTime.MinValue until a value
                // is assigned or filled.
                return this.lastSequenceDate;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.LastSequenceDate.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.LastSequenceDate.State == LoadSpanState.NotLoaded) || (this.lastSequenceDate != changedValue)) {
                    // DateTime != compares ticks only, so two values for the same ticks but a
                    // different Kind count as unchanged, while values one tick apart mark the
                    // entry Dirty.
                    this.LoadSpan.LastSequenceDate.SetState(LoadSpanState.Dirty);
                }
                this.lastSequenceDate = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the LastSequenceNumber.
        /// </summary>
        /// <value>The LastSequenceNumber.</value>
        public virtual int LastSequenceNumber {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.LastSequenceNumber.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.LastSequenceNumber.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.LastSequenceNumber.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.lastSequenceNumber;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.LastSequenceNumber.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.LastSequenceNumber.State == LoadSpanState.NotLoaded) || (this.lastSequenceNumber != changedValue)) {
                    // Writing the same number back onto a Loaded entry, for example 41 over 41,
                    // keeps it Loaded; 42 over 41 makes it Dirty.
                    this.LoadSpan.LastSequenceNumber.SetState(LoadSpanState.Dirty);
                }
                this.lastSequenceNumber = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the RestartSequence.
        /// </summary>
        /// <value>The RestartSequence.</value>
        public virtual bool RestartSequence {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.RestartSequence.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.RestartSequence.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.RestartSequence.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.restartSequence;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.RestartSequence.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.RestartSequence.State == LoadSpanState.NotLoaded) || (this.restartSequence != changedValue)) {
                    this.LoadSpan.RestartSequence.SetState(LoadSpanState.Dirty);
                }
                this.restartSequence = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the CustomLabel.
        /// </summary>
        /// <value>The CustomLabel.</value>
        public virtual string CustomLabel {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.CustomLabel.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.CustomLabel.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.CustomLabel.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.customLabel;
            }
            set {
                this.VerifyIsEditable();
                // Label text gets the same null-to-empty and trim normalization as the prefix,
                // suffix and separator strings.
                var changedValue = value == null ? string.Empty : value.Trim();
                if (this.IsLoading) {
                    this.LoadSpan.CustomLabel.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.CustomLabel.State == LoadSpanState.NotLoaded) || (this.customLabel != changedValue)) {
                    this.LoadSpan.CustomLabel.SetState(LoadSpanState.Dirty);
                }
                this.customLabel = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the PrefixType.
        /// </summary>
        /// <value>The PrefixType.</value>
        public virtual CustomNumberFixTypes PrefixType {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.PrefixType.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.PrefixType.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.PrefixType.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                // Until it is filled or set, a new entity returns the enum value cast from -1 by
                // the field initializer.
                return this.prefixType;
            }
            set {
                this.VerifyIsEditable();
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.PrefixType.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.PrefixType.State == LoadSpanState.NotLoaded) || (this.prefixType != changedValue)) {
                    // Enum values compare by their underlying integer, so any cast value, named or
                    // not, can be stored and compared.
                    this.LoadSpan.PrefixType.SetState(LoadSpanState.Dirty);
                }
                this.prefixType = changedValue;
            }
        }

        #endregion

        #region LoadSpan

        /// <summary>
        /// Gets or sets the SuffixType.
        /// </summary>
        /// <value>The SuffixType.</value>
        public virtual CustomNumberFixTypes SuffixType {
            get {
                if (!IsLoading && !IsNew && (this.LoadSpan.SuffixType.State == LoadSpanState.NotLoaded)) {
                    if (!this.LoadSpan.SuffixType.Load) {
                        this.LogLazyLoad();
                        this.loadSpan.SuffixType.Load = true;
                    }
                    PurchaseCustomNumberConfigService.Fill((PurchaseCustomNumberConfig)this);
                }
                return this.suffixType;
            }
            set {
                this.VerifyIsEditable();
                // No check restricts the value to named members of CustomNumberFixTypes.
                var changedValue = value;
                if (this.IsLoading) {
                    this.LoadSpan.SuffixType.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.SuffixType.State == LoadSpanState.NotLoaded) || (this.suffixType != changedValue)) {
                    this.LoadSpan.SuffixType.SetState(LoadSpanState.Dirty);
                }
                this.suffixType = changedValue;
            }
        }

        #endregion

        /// <summary>
        /// Gets the load span for this object.
        /// </summary>
        public PurchaseCustomNumberConfigLoadSpan LoadSpan {
            // Returns the entity's current span. The call base(identifier) runs before the
            // constructor body assigns the field, so a read during that call would find it null;
            // this check creates a span constructed with false in that case.
            get {
                if (this.loadSpan == null) {
                    this.loadSpan = new PurchaseCustomNumberConfigLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// Initializes a new PurchaseCustomNumberConfigBase instance.
        /// </summary>
        /// <param name="identifier">
        /// The primary key of the record.
        /// </param>
        /// <param name="purchaseCustomNumberConfigLoadSpan">
        /// The load span to use.
        /// </param>
        public PurchaseCustomNumberConfigBase(int identifier, PurchaseCustomNumberConfigLoadSpan purchaseCustomNumberConfigLoadSpan)
            : base(identifier) {
            // A null span argument, which the one-argument constructor always passes, gives a
            // fresh span constructed with false.
            if (purchaseCustomNumberConfigLoadSpan == null) {
                this.loadSpan = new PurchaseCustomNumberConfigLoadSpan(false);
            }
            else {
                // A distinct span object is built from the caller's span instead of storing that
                // instance, in contrast to SetLoadSpan, which keeps the instance it is given.
                this.loadSpan = new PurchaseCustomNumberConfigLoadSpan(purchaseCustomNumberConfigLoadSpan);
            }
        }

        #region Load span

        /// <summary>
        /// Set the load span for this object.
        /// </summary>
        /// <param name="loadSpan">
        /// The load span to associate with this object.
        /// </param>
        internal void SetLoadSpan(PurchaseCustomNumberConfigLoadSpan loadSpan) {
            // Rejects null so the field stays set. The given instance is stored as is and shared
            // with whoever else holds it, so state changes made through either holder are seen by
            // both.
            if (loadSpan == null) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        #endregion

        /// <summary>
        /// Adds nothing to the base behaviour; this entity holds no related entities to pass
        /// read-only status on to.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
        }
    }
}
