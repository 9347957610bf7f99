/*
 * Holds one configuration record made of four flags, prefix, suffix and separator texts, sequence
 * bounds, the last sequence date and number, a restart flag, a label, and prefix and suffix kinds.
 * Each value loads lazily and tracks its own change state in a per-instance load span. A getter on
 * a stored entity whose slot is still Unloaded asks the configuration service to fill the whole
 * entity before returning the field. Setters check editability, trim strings, and mark the slot
 * Loaded during a load or Dirty after an edit. The span comes from the constructors or
 * SetLoadSpan.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// The base class entity object for the <see cref="IncidentCustomNumberConfig"/> entity. This is an abstract entity object.
    /// </summary>
    public abstract class IncidentCustomNumberConfigBase: EntityBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentCustomNumberConfigBase" /> class.
        /// </summary>
        public IncidentCustomNumberConfigBase() : this(0)
        {
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="IncidentCustomNumberConfigBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        public IncidentCustomNumberConfigBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentCustomNumberConfigBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        /// <param name="incidentCustomNumberConfigLoadSpan">The <see cref="LoadSpans.IncidentCustomNumberConfigLoadSpan" /> instance to be used.</param>
        public IncidentCustomNumberConfigBase(int identifier, LoadSpans.IncidentCustomNumberConfigLoadSpan incidentCustomNumberConfigLoadSpan) : base(identifier)
        {
            // Both shorter constructors end here with a null span, so a default span built with
            // false is used for them.
            if (incidentCustomNumberConfigLoadSpan == null) {
                loadSpan = new LoadSpans.IncidentCustomNumberConfigLoadSpan(false);
            } else {
                // A new span object is constructed from the supplied one rather than keeping the
                // caller's reference, unlike SetLoadSpan, which stores the given object itself.
                loadSpan = new LoadSpans.IncidentCustomNumberConfigLoadSpan(incidentCustomNumberConfigLoadSpan);
            }
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets the <see cref="LoadSpans.IncidentCustomNumberConfigLoadSpan" /> object for this instance.
        /// </summary>
        public LoadSpans.IncidentCustomNumberConfigLoadSpan LoadSpan { 
            get { 
                // The getter never returns null, so every accessor below can dereference LoadSpan
                // without its own check.
                if (loadSpan == null) {
                    loadSpan = new LoadSpans.IncidentCustomNumberConfigLoadSpan(false);
                }
                return loadSpan; 
            } 
        }

        /// <summary>
        /// Gets and sets the Enable property.
        /// </summary>
        public virtual bool Enable
        {
            get
            {
                // A new entity has nothing stored to read, and during a load the values are being
                // written, so both cases return the field as is. Only an Unloaded slot triggers a
                // fill; Loaded and Dirty slots return the field, so an unsaved edit is not
                // replaced by this getter.
                if (!IsLoading && !IsNew && LoadSpan.Enable.State == LoadSpans.LoadSpanState.Unloaded) {
                    // The Load flag makes LogLazyLoad run only on the first lazy read of this
                    // slot; later reads while the slot is still Unloaded call Fill without logging
                    // again.
                    if (!LoadSpan.Enable.Load) {
                        LogLazyLoad();
                        // The field is used directly here because the LoadSpan read in the
                        // condition above has already ensured it is non-null.
                        loadSpan.Enable.Load = true;
                    }
                    // Fill receives the whole entity, cast to the concrete type at run time, so an
                    // instance of any other subclass throws InvalidCastException at this point.
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                // The field is returned whatever state Fill leaves the slot in; the getter does
                // not check the state again.
                return this.enable;
            }
            set
            {
                // The editability check runs first, before the span or the field is touched.
                VerifyIsEditable();
                bool ccValue = value;
                // While loading, the slot becomes Loaded whatever the value, so populating an
                // entity never marks it Dirty.
                if (IsLoading) { 
                    LoadSpan.Enable.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.Enable.State == LoadSpans.LoadSpanState.Unloaded || this.enable != ccValue) {
                    // Outside a load, an Unloaded slot becomes Dirty even when the value matches,
                    // because the stored value is unknown. For example, a default false with
                    // Unloaded, set to false, becomes Dirty, while a Loaded true set to true stays
                    // Loaded. Setting a Dirty value back to its loaded value leaves it Dirty,
                    // since nothing clears that state.
                    LoadSpan.Enable.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                // The field is assigned last on every path, after the state decision that compared
                // against its old value.
                this.enable = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the AutoGenerate property.
        /// </summary>
        public virtual bool AutoGenerate
        {
            get
            {
                // AutoGenerate follows the same rule as Enable, but it checks only its own slot,
                // so a Loaded Enable does not stop this read from calling Fill.
                if (!IsLoading && !IsNew && LoadSpan.AutoGenerate.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.AutoGenerate.Load) {
                        LogLazyLoad();
                        loadSpan.AutoGenerate.Load = true;
                    }
                    // The same service fill serves every property; which slots it populates is
                    // decided by the service, not here.
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.autoGenerate;
            }
            set
            {
                VerifyIsEditable();
                bool ccValue = value;
                // During a load, AutoGenerate becomes Loaded just as Enable does, independent of
                // the other slots.
                if (IsLoading) { 
                    LoadSpan.AutoGenerate.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.AutoGenerate.State == LoadSpans.LoadSpanState.Unloaded || this.autoGenerate != ccValue) {
                    LoadSpan.AutoGenerate.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.autoGenerate = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the RequireOnSave property.
        /// </summary>
        public virtual bool RequireOnSave
        {
            get
            {
                // RequireOnSave is read from the field without any service call when the entity is
                // new, so a new instance returns false.
                if (!IsLoading && !IsNew && LoadSpan.RequireOnSave.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.RequireOnSave.Load) {
                        LogLazyLoad();
                        loadSpan.RequireOnSave.Load = true;
                    }
                    // A read here may fill other Unloaded slots as well, depending on the service,
                    // since the whole entity is passed.
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.requireOnSave;
            }
            set
            {
                VerifyIsEditable();
                bool ccValue = value;
                // The load-time branch marks this slot Loaded even if the incoming value is the
                // field's default.
                if (IsLoading) { 
                    LoadSpan.RequireOnSave.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.RequireOnSave.State == LoadSpans.LoadSpanState.Unloaded || this.requireOnSave != ccValue) {
                    LoadSpan.RequireOnSave.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.requireOnSave = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the ReadOnlyOnceSaved property.
        /// </summary>
        public virtual bool ReadOnlyOnceSaved
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ReadOnlyOnceSaved.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.ReadOnlyOnceSaved.Load) {
                        LogLazyLoad();
                        loadSpan.ReadOnlyOnceSaved.Load = true;
                    }
                    // This getter calls Fill again on each read for as long as the slot stays
                    // Unloaded.
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.readOnlyOnceSaved;
            }
            set
            {
                VerifyIsEditable();
                bool ccValue = value;
                // ReadOnlyOnceSaved gets no special treatment in this setter; editability is
                // decided only by VerifyIsEditable.
                if (IsLoading) { 
                    LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.ReadOnlyOnceSaved.State == LoadSpans.LoadSpanState.Unloaded || this.readOnlyOnceSaved != ccValue) {
                    LoadSpan.ReadOnlyOnceSaved.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.readOnlyOnceSaved = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the CustomPrefix property.
        /// </summary>
        public virtual string CustomPrefix
        {
            get
            {
                // CustomPrefix cannot be null when returned through the setter or the field
                // initializer, both of which store String.Empty instead of null.
                if (!IsLoading && !IsNew && LoadSpan.CustomPrefix.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.CustomPrefix.Load) {
                        LogLazyLoad();
                        loadSpan.CustomPrefix.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.customPrefix;
            }
            set
            {
                VerifyIsEditable();
                // Null becomes String.Empty and other values are trimmed before both storing and
                // comparing. For example, "  INC " is stored as "INC", and setting " INC" over a
                // Loaded "INC" leaves the slot Loaded.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.CustomPrefix.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.CustomPrefix.State == LoadSpans.LoadSpanState.Unloaded || this.customPrefix != ccValue) {
                    // String != compares contents, so only a different trimmed text marks the slot
                    // Dirty once it is Loaded.
                    LoadSpan.CustomPrefix.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.customPrefix = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the CustomSuffix property.
        /// </summary>
        public virtual string CustomSuffix
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.CustomSuffix.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.CustomSuffix.Load) {
                        LogLazyLoad();
                        loadSpan.CustomSuffix.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.customSuffix;
            }
            set
            {
                VerifyIsEditable();
                // Trimming applies to the suffix as well, so leading or trailing whitespace can
                // never be stored in it through this setter.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.CustomSuffix.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.CustomSuffix.State == LoadSpans.LoadSpanState.Unloaded || this.customSuffix != ccValue) {
                    LoadSpan.CustomSuffix.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.customSuffix = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the PrefixSeparator property.
        /// </summary>
        public virtual string PrefixSeparator
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.PrefixSeparator.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.PrefixSeparator.Load) {
                        LogLazyLoad();
                        loadSpan.PrefixSeparator.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.prefixSeparator;
            }
            set
            {
                VerifyIsEditable();
                // Separators are trimmed too, so a separator of a single space " " is stored as
                // String.Empty and cannot be kept through this property.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.PrefixSeparator.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.PrefixSeparator.State == LoadSpans.LoadSpanState.Unloaded || this.prefixSeparator != ccValue) {
                    // A separator that trims to the same text as the Loaded value does not mark
                    // the slot Dirty.
                    LoadSpan.PrefixSeparator.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.prefixSeparator = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the SuffixSeparator property.
        /// </summary>
        public virtual string SuffixSeparator
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.SuffixSeparator.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.SuffixSeparator.Load) {
                        LogLazyLoad();
                        loadSpan.SuffixSeparator.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.suffixSeparator;
            }
            set
            {
                VerifyIsEditable();
                // The suffix separator follows the same trimming, so whitespace-only input becomes
                // String.Empty.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.SuffixSeparator.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.SuffixSeparator.State == LoadSpans.LoadSpanState.Unloaded || this.suffixSeparator != ccValue) {
                    LoadSpan.SuffixSeparator.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.suffixSeparator = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the SequenceStart property.
        /// </summary>
        public virtual int SequenceStart
        {
            get
            {
                // On a new entity the getter returns 0, the field default, without contacting the
                // service.
                if (!IsLoading && !IsNew && LoadSpan.SequenceStart.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.SequenceStart.Load) {
                        LogLazyLoad();
                        loadSpan.SequenceStart.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.sequenceStart;
            }
            set
            {
                VerifyIsEditable();
                // Any int, including negatives, is stored as given, and this setter does not check
                // its order against SequenceEnd.
                int ccValue = value;
                if (IsLoading) { 
                    LoadSpan.SequenceStart.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.SequenceStart.State == LoadSpans.LoadSpanState.Unloaded || this.sequenceStart != ccValue) {
                    LoadSpan.SequenceStart.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.sequenceStart = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the SequenceEnd property.
        /// </summary>
        public virtual int SequenceEnd
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.SequenceEnd.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.SequenceEnd.Load) {
                        LogLazyLoad();
                        loadSpan.SequenceEnd.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.sequenceEnd;
            }
            set
            {
                VerifyIsEditable();
                // SequenceEnd is stored unvalidated as well; the range between the two bounds is
                // not enforced in this class.
                int ccValue = value;
                if (IsLoading) { 
                    LoadSpan.SequenceEnd.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.SequenceEnd.State == LoadSpans.LoadSpanState.Unloaded || this.sequenceEnd != ccValue) {
                    LoadSpan.SequenceEnd.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.sequenceEnd = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the LastSequenceDate property.
        /// </summary>
        public virtual DateTime LastSequenceDate
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.LastSequenceDate.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.LastSequenceDate.Load) {
                        LogLazyLoad();
                        loadSpan.LastSequenceDate.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                // Until a value is loaded or set, this returns DateTime.MinValue, the field's
                // initial value.
                return this.lastSequenceDate;
            }
            set
            {
                VerifyIsEditable();
                // DateTime equality compares ticks only and ignores Kind, so setting the same
                // instant with a different Kind on a Loaded slot leaves it Loaded.
                DateTime ccValue = value;
                if (IsLoading) { 
                    LoadSpan.LastSequenceDate.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.LastSequenceDate.State == LoadSpans.LoadSpanState.Unloaded || this.lastSequenceDate != ccValue) {
                    LoadSpan.LastSequenceDate.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.lastSequenceDate = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the LastSequenceNumber property.
        /// </summary>
        public virtual int LastSequenceNumber
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.LastSequenceNumber.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.LastSequenceNumber.Load) {
                        LogLazyLoad();
                        loadSpan.LastSequenceNumber.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.lastSequenceNumber;
            }
            set
            {
                VerifyIsEditable();
                // LastSequenceNumber is stored unchanged with no relation checked against
                // SequenceStart, SequenceEnd or LastSequenceDate.
                int ccValue = value;
                if (IsLoading) { 
                    LoadSpan.LastSequenceNumber.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.LastSequenceNumber.State == LoadSpans.LoadSpanState.Unloaded || this.lastSequenceNumber != ccValue) {
                    LoadSpan.LastSequenceNumber.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.lastSequenceNumber = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the RestartSequence property.
        /// </summary>
        public virtual bool RestartSequence
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.RestartSequence.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.RestartSequence.Load) {
                        LogLazyLoad();
                        loadSpan.RestartSequence.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.restartSequence;
            }
            set
            {
                VerifyIsEditable();
                // RestartSequence is an independent flag; setting it changes no other property or
                // slot here.
                bool ccValue = value;
                if (IsLoading) { 
                    LoadSpan.RestartSequence.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.RestartSequence.State == LoadSpans.LoadSpanState.Unloaded || this.restartSequence != ccValue) {
                    LoadSpan.RestartSequence.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.restartSequence = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the CustomLabel property.
        /// </summary>
        public virtual string CustomLabel
        {
            get
            {
                // CustomLabel loads lazily like the other strings and defaults to String.Empty on
                // a new entity.
                if (!IsLoading && !IsNew && LoadSpan.CustomLabel.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.CustomLabel.Load) {
                        LogLazyLoad();
                        loadSpan.CustomLabel.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.customLabel;
            }
            set
            {
                VerifyIsEditable();
                // Label text is trimmed and null becomes String.Empty, the same as the prefix and
                // suffix.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.CustomLabel.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.CustomLabel.State == LoadSpans.LoadSpanState.Unloaded || this.customLabel != ccValue) {
                    LoadSpan.CustomLabel.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.customLabel = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the PrefixType property.
        /// </summary>
        public virtual CustomNumberFixTypes PrefixType
        {
            get
            {
                // A new entity returns CustomNumberFixTypes.None here, the field initializer,
                // without a fill.
                if (!IsLoading && !IsNew && LoadSpan.PrefixType.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.PrefixType.Load) {
                        LogLazyLoad();
                        loadSpan.PrefixType.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.prefixType;
            }
            set
            {
                VerifyIsEditable();
                // Enum values are not validated, so any value of the underlying type cast to
                // CustomNumberFixTypes is stored and compared numerically.
                CustomNumberFixTypes ccValue = value;
                if (IsLoading) { 
                    LoadSpan.PrefixType.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.PrefixType.State == LoadSpans.LoadSpanState.Unloaded || this.prefixType != ccValue) {
                    LoadSpan.PrefixType.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.prefixType = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the SuffixType property.
        /// </summary>
        public virtual CustomNumberFixTypes SuffixType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.SuffixType.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.SuffixType.Load) {
                        LogLazyLoad();
                        loadSpan.SuffixType.Load = true;
                    }
                    Services.IncidentCustomNumberConfigService.Fill((IncidentCustomNumberConfig) this);
                }
                return this.suffixType;
            }
            set
            {
                VerifyIsEditable();
                // The suffix kind is handled independently of the prefix kind; the two slots
                // change state separately.
                CustomNumberFixTypes ccValue = value;
                if (IsLoading) { 
                    LoadSpan.SuffixType.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.SuffixType.State == LoadSpans.LoadSpanState.Unloaded || this.suffixType != ccValue) {
                    LoadSpan.SuffixType.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.suffixType = ccValue;
            }
        }
        /// <summary>
        /// Sets the <see cref="LoadSpan" /> property object.
        /// </summary>
        internal void SetLoadSpan(LoadSpans.IncidentCustomNumberConfigLoadSpan loadSpan)
        {
            // A null span is rejected, so after construction the field is only ever replaced by a
            // non-null object.
            if (loadSpan == null) {
                throw (new ArgumentNullException("loadSpan"));
            }
            // The given object itself is kept, so later state changes made through this entity's
            // accessors are visible to every other holder of that same span.
            this.loadSpan = loadSpan;
        }

        #endregion Properties
        #region Fields

        /// <summary>
        /// Accessors reach this field through the LoadSpan property for reads and directly when
        /// setting Load, so it must be non-null before any property is used.
        /// </summary>
        private LoadSpans.IncidentCustomNumberConfigLoadSpan loadSpan;
        /// <summary>The member variable for the Enable property.</summary>
        protected bool enable;

        /// <summary>The member variable for the AutoGenerate property.</summary>
        protected bool autoGenerate;

        /// <summary>The member variable for the RequireOnSave property.</summary>
        protected bool requireOnSave;

        /// <summary>The member variable for the ReadOnlyOnceSaved property.</summary>
        protected bool readOnlyOnceSaved;

        /// <summary>The member variable for the CustomPrefix property.</summary>
        protected string customPrefix = String.Empty;

        /// <summary>The member variable for the CustomSuffix property.</summary>
        protected string customSuffix = String.Empty;

        /// <summary>The member variable for the PrefixSeparator property.</summary>
        protected string prefixSeparator = String.Empty;

        /// <summary>The member variable for the SuffixSeparator property.</summary>
        protected string suffixSeparator = String.Empty;

        /// <summary>The member variable for the SequenceStart property.</summary>
        protected int sequenceStart;

        /// <summary>The member variable for the SequenceEnd property.</summary>
        protected int sequenceEnd;

        /// <summary>The member variable for the LastSequenceDate property.</summary>
        protected DateTime lastSequenceDate = DateTime.MinValue;

        /// <summary>The member variable for the LastSequenceNumber property.</summary>
        protected int lastSequenceNumber;

        /// <summary>The member variable for the RestartSequence property.</summary>
        protected bool restartSequence;

        /// <summary>The member variable for the CustomLabel property.</summary>
        protected string customLabel = String.Empty;

        /// <summary>The member variable for the PrefixType property.</summary>
        protected CustomNumberFixTypes prefixType = CustomNumberFixTypes.None;

        /// <summary>The member variable for the SuffixType property.</summary>
        protected CustomNumberFixTypes suffixType = CustomNumberFixTypes.None;
        #endregion Fields
        
        #region Methods

        /// <summary>Sets the read-only state of this instance.</summary>
        internal override void SetReadOnly()
        {
            // The override only forwards to the base, because none of this entity's fields hold
            // related entities that would also need to be made read-only.
            base.SetReadOnly();
        }
        #endregion Methods
    }
}
