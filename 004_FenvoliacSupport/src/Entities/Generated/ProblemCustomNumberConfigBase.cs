/*
 * Holds the field values of a problem custom-number configuration entity and fetches them from
 * storage only when they are first read. When the entity is neither new nor loading, and a field's
 * entry in the shared load span is NotLoaded, that field's getter sets the entry's Load flag,
 * logging a lazy load if the flag was not yet set. It then calls
 * ProblemCustomNumberConfigService.Fill on this entity and returns the backing field. Each setter
 * first calls VerifyIsEditable, then marks the field Loaded when the value arrives during loading
 * or Dirty when a caller changes it, and finally stores the value. All properties read and write
 * the one loadSpan object, which the constructors create and SetLoadSpan can replace.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The ProblemCustomNumberConfigBase is an abstract base class from which the entity ProblemCustomNumberConfig
	/// derives from. It provides access to the fields of the entity through lazily loaded
	/// properties whose changes are tracked through the entity's load span.
	/// </summary>
	[System.Serializable()]
	public abstract class ProblemCustomNumberConfigBase: EntityBase
	{		
		/// <summary>
		/// Backing fields for the value-type properties. They keep the language defaults of false
		/// and 0 until Fill or a setter assigns them, so a new entity reports those defaults.
		/// </summary>
		protected bool enable;
		protected bool autoGenerate;
		protected bool requireOnSave;
		protected bool readOnlyOnceSaved;
		protected int sequenceStart;
		protected int sequenceEnd;
		protected int lastSequenceNumber;
		protected bool restartSequence;
		
		/// <summary>
		/// Per-field load state shared by every property below. The constructors always assign it,
		/// and the LoadSpan getter recreates it if it is ever found null.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan loadSpan = null;	

		#region Class Property Definitions
		/// <summary>
		/// Chains with identifier 0 and no span, which ends in the three-argument constructor
		/// building a fresh span with false.
		/// </summary>
		public ProblemCustomNumberConfigBase() : this(0)
		{}

		/// <summary>
		/// Passes a null span on, so the entity gets a fresh span built with false rather than one
		/// supplied by a caller.
		/// </summary>
		public ProblemCustomNumberConfigBase(int identifier) : this(identifier, null)
		{}
		
		/// <summary>
		/// String fields start empty rather than null. Their setters map null to empty and trim
		/// other input, so assignments made through the properties never store null.
		/// </summary>
		protected string customPrefix = string.Empty;

		protected string customSuffix = string.Empty;

		protected string prefixSeparator = string.Empty;

		protected string suffixSeparator = string.Empty;

		/// <summary>
		/// DateTime.MinValue is the starting value until the field is loaded or set.
		/// </summary>
		protected System.DateTime lastSequenceDate = System.DateTime.MinValue;

		protected string customLabel = string.Empty;

		/// <summary>
		/// Starts at the enum value cast from -1 rather than the enum's zero default, until Fill or
		/// the setter assigns it.
		/// </summary>
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes prefixType = ((Fenvolia.cSupport.Entities.CustomNumberFixTypes)(-1));

		/// <summary>
		/// Same starting value as prefixType, for the suffix side.
		/// </summary>
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes suffixType = ((Fenvolia.cSupport.Entities.CustomNumberFixTypes)(-1));
		
		/// <summary>
		/// Main constructor; the other two constructors end here. The identifier goes to EntityBase
		/// before the span is set up.
		/// </summary>
		public ProblemCustomNumberConfigBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan problemCustomNumberConfigLoadSpan): base(identifier) 
		{
			// Both branches assign a newly constructed span object. When a span is given, the new
			// one is built from it, so the entity never holds the argument reference itself.
			if(problemCustomNumberConfigLoadSpan == null)
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan(false);
			else
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan(problemCustomNumberConfigLoadSpan);			
		}
		
		/// <summary>
		/// Every property goes through this accessor for its first access to the span, so a null
		/// field cannot reach the state checks.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan LoadSpan
		{
			get 
			{ 
				// Recreates the span using the same argument the constructors use when no span is
				// supplied.
				if(this.loadSpan == null)
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan(false);

				return this.loadSpan;
			}
		}
		
		/// <summary> The Enable property of the Entity ProblemCustomNumberConfig</summary>
		public virtual bool Enable
		{
			// Lazily loads before returning. The same steps are repeated in every other getter
			// below.
			get 
			{
				// A new entity has nothing stored to fetch, and during loading the fill is already
				// running, so neither case starts a fetch. Only a NotLoaded entry triggers one, so
				// a Loaded or Dirty value is returned as held.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Enable.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					// The Load flag is set only once, and LogLazyLoad runs only on that first
					// transition. The flag is written through the field because LoadSpan has just
					// ensured it is non-null.
					if(!this.LoadSpan.Enable.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Enable.Load = true;
					}

					// Fill runs whenever the state is still NotLoaded, even if the flag was
					// already set. If Fill leaves this entry NotLoaded, every later read calls
					// Fill again.
					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				// For a new entity this returns the field's starting value without any fetch.
				return this.enable; 
			}
			set 
			{
				// Checked before anything is recorded, so a failed check leaves the field and its
				// state unchanged.
				this.VerifyIsEditable();
				
				bool enableRight = value;

				// While loading, the value is recorded as Loaded whatever it is. Otherwise it is
				// marked Dirty if the field was never loaded or the value differs. Example: if the
				// field is Loaded as true, setting true keeps it Loaded and setting false makes it
				// Dirty. Setting it back to true later does not undo Dirty.
				if (IsLoading)
					this.LoadSpan.Enable.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.Enable.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.enable != enableRight)
						this.LoadSpan.Enable.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				// The field is always written, even when the state did not change.
				this.enable = enableRight; 
			}
		}

		/// <summary> The AutoGenerate property of the Entity ProblemCustomNumberConfig</summary>
		public virtual bool AutoGenerate
		{
			get 
			{
				// Same lazy-load condition as Enable. A read during loading or on a new entity
				// returns the field as held.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AutoGenerate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AutoGenerate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AutoGenerate.Load = true;
					}

					// Calls Fill on this entity; whatever values it assigns to the fields are what
					// the getters return afterwards.
					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.autoGenerate; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				bool autoGenerateRight = value;

				// Same Loaded/Dirty rule as Enable. A NotLoaded entry becomes Dirty even when the
				// new value equals the field's default.
				if (IsLoading)
					this.LoadSpan.AutoGenerate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.AutoGenerate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.autoGenerate != autoGenerateRight)
						this.LoadSpan.AutoGenerate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.autoGenerate = autoGenerateRight; 
			}
		}

		/// <summary> The RequireOnSave property of the Entity ProblemCustomNumberConfig</summary>
		public virtual bool RequireOnSave
		{
			get 
			{
				// Lazy-load check for RequireOnSave, same as the other getters.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.RequireOnSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.RequireOnSave.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RequireOnSave.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.requireOnSave; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				bool requireOnSaveRight = value;

				// Same state rule: writes during loading become Loaded, and changes or first
				// writes afterwards become Dirty.
				if (IsLoading)
					this.LoadSpan.RequireOnSave.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.RequireOnSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.requireOnSave != requireOnSaveRight)
						this.LoadSpan.RequireOnSave.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.requireOnSave = requireOnSaveRight; 
			}
		}

		/// <summary> The ReadOnlyOnceSaved property of the Entity ProblemCustomNumberConfig</summary>
		public virtual bool ReadOnlyOnceSaved
		{
			get 
			{
				// Lazy-load check for ReadOnlyOnceSaved.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReadOnlyOnceSaved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ReadOnlyOnceSaved.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReadOnlyOnceSaved.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.readOnlyOnceSaved; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				bool readOnlyOnceSavedRight = value;

				// Loaded during loading, otherwise Dirty on a change or when not yet loaded.
				if (IsLoading)
					this.LoadSpan.ReadOnlyOnceSaved.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.ReadOnlyOnceSaved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.readOnlyOnceSaved != readOnlyOnceSavedRight)
						this.LoadSpan.ReadOnlyOnceSaved.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.readOnlyOnceSaved = readOnlyOnceSavedRight; 
			}
		}

		/// <summary> The CustomPrefix property of the Entity ProblemCustomNumberConfig</summary>
		public virtual string CustomPrefix
		{
			get 
			{
				// Lazy-load check for CustomPrefix. A new entity returns the empty starting
				// string.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomPrefix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CustomPrefix.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomPrefix.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.customPrefix; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// The value is normalised before it is compared, so the comparison uses the
				// trimmed form. Example: with "AB" stored and Loaded, assigning "  AB " yields
				// "AB", leaves the state Loaded and stores the same text. Null becomes the empty
				// string.
				string customPrefixRight = value == null?string.Empty:value.Trim();

				if (IsLoading)
					this.LoadSpan.CustomPrefix.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.CustomPrefix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.customPrefix != customPrefixRight)
						this.LoadSpan.CustomPrefix.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.customPrefix = customPrefixRight; 
			}
		}

		/// <summary> The CustomSuffix property of the Entity ProblemCustomNumberConfig</summary>
		public virtual string CustomSuffix
		{
			get 
			{
				// Lazy-load check for CustomSuffix.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomSuffix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CustomSuffix.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomSuffix.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.customSuffix; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Same null-to-empty and trimming as CustomPrefix. Whitespace-only input such as "
				// " is stored as the empty string.
				string customSuffixRight = value == null?string.Empty:value.Trim();

				if (IsLoading)
					this.LoadSpan.CustomSuffix.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.CustomSuffix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.customSuffix != customSuffixRight)
						this.LoadSpan.CustomSuffix.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.customSuffix = customSuffixRight; 
			}
		}

		/// <summary> The PrefixSeparator property of the Entity ProblemCustomNumberConfig</summary>
		public virtual string PrefixSeparator
		{
			get 
			{
				// Lazy-load check for PrefixSeparator.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PrefixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PrefixSeparator.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PrefixSeparator.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.prefixSeparator; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Trimming applies to separators too, so a separator made only of spaces ends up
				// empty and cannot be stored through this setter.
				string prefixSeparatorRight = value == null?string.Empty:value.Trim();

				if (IsLoading)
					this.LoadSpan.PrefixSeparator.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.PrefixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.prefixSeparator != prefixSeparatorRight)
						this.LoadSpan.PrefixSeparator.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.prefixSeparator = prefixSeparatorRight; 
			}
		}

		/// <summary> The SuffixSeparator property of the Entity ProblemCustomNumberConfig</summary>
		public virtual string SuffixSeparator
		{
			get 
			{
				// Lazy-load check for SuffixSeparator.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SuffixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SuffixSeparator.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SuffixSeparator.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.suffixSeparator; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Same trimming as PrefixSeparator. A space-only suffix separator is stored as
				// empty.
				string suffixSeparatorRight = value == null?string.Empty:value.Trim();

				if (IsLoading)
					this.LoadSpan.SuffixSeparator.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.SuffixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.suffixSeparator != suffixSeparatorRight)
						this.LoadSpan.SuffixSeparator.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.suffixSeparator = suffixSeparatorRight; 
			}
		}

		/// <summary> The SequenceStart property of the Entity ProblemCustomNumberConfig</summary>
		public virtual int SequenceStart
		{
			get 
			{
				// Lazy-load check for SequenceStart; new entities report 0.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SequenceStart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SequenceStart.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SequenceStart.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.sequenceStart; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Any int is accepted, and SequenceStart is not compared with SequenceEnd here, so
				// a start greater than the end is stored as given.
				int sequenceStartRight = value;

				if (IsLoading)
					this.LoadSpan.SequenceStart.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.SequenceStart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.sequenceStart != sequenceStartRight)
						this.LoadSpan.SequenceStart.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.sequenceStart = sequenceStartRight; 
			}
		}

		/// <summary> The SequenceEnd property of the Entity ProblemCustomNumberConfig</summary>
		public virtual int SequenceEnd
		{
			get 
			{
				// Lazy-load check for SequenceEnd.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SequenceEnd.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SequenceEnd.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.sequenceEnd; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Any int is accepted with no range check against SequenceStart.
				int sequenceEndRight = value;

				if (IsLoading)
					this.LoadSpan.SequenceEnd.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.sequenceEnd != sequenceEndRight)
						this.LoadSpan.SequenceEnd.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.sequenceEnd = sequenceEndRight; 
			}
		}

		/// <summary> The LastSequenceDate property of the Entity ProblemCustomNumberConfig</summary>
		public virtual System.DateTime LastSequenceDate
		{
			get 
			{
				// Lazy-load check for LastSequenceDate. A new entity returns DateTime.MinValue.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LastSequenceDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LastSequenceDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LastSequenceDate.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.lastSequenceDate; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Stored as given with no conversion between time kinds.
				System.DateTime lastSequenceDateRight = value;

				if (IsLoading)
					this.LoadSpan.LastSequenceDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.LastSequenceDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.lastSequenceDate != lastSequenceDateRight)
						this.LoadSpan.LastSequenceDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.lastSequenceDate = lastSequenceDateRight; 
			}
		}

		/// <summary> The LastSequenceNumber property of the Entity ProblemCustomNumberConfig</summary>
		public virtual int LastSequenceNumber
		{
			get 
			{
				// Lazy-load check for LastSequenceNumber.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LastSequenceNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LastSequenceNumber.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LastSequenceNumber.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.lastSequenceNumber; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Accepted without any check against SequenceStart or SequenceEnd.
				int lastSequenceNumberRight = value;

				if (IsLoading)
					this.LoadSpan.LastSequenceNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.LastSequenceNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.lastSequenceNumber != lastSequenceNumberRight)
						this.LoadSpan.LastSequenceNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.lastSequenceNumber = lastSequenceNumberRight; 
			}
		}

		/// <summary> The RestartSequence property of the Entity ProblemCustomNumberConfig</summary>
		public virtual bool RestartSequence
		{
			get 
			{
				// Lazy-load check for RestartSequence.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.RestartSequence.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.RestartSequence.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RestartSequence.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.restartSequence; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				bool restartSequenceRight = value;

				// Same Loaded/Dirty rule as the other bool properties.
				if (IsLoading)
					this.LoadSpan.RestartSequence.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.RestartSequence.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.restartSequence != restartSequenceRight)
						this.LoadSpan.RestartSequence.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.restartSequence = restartSequenceRight; 
			}
		}

		/// <summary> The CustomLabel property of the Entity ProblemCustomNumberConfig</summary>
		public virtual string CustomLabel
		{
			get 
			{
				// Lazy-load check for CustomLabel.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CustomLabel.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomLabel.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.customLabel; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Null becomes empty and other input is trimmed, as for the other string
				// properties.
				string customLabelRight = value == null?string.Empty:value.Trim();

				if (IsLoading)
					this.LoadSpan.CustomLabel.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.CustomLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.customLabel != customLabelRight)
						this.LoadSpan.CustomLabel.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.customLabel = customLabelRight; 
			}
		}

		/// <summary> The PrefixType property of the Entity ProblemCustomNumberConfig</summary>
		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes PrefixType
		{
			get 
			{
				// Lazy-load check for PrefixType. A new entity returns the -1 starting value.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PrefixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PrefixType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PrefixType.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.prefixType; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// The enum value is stored as given. Nothing here checks that it is a defined
				// member.
				Fenvolia.cSupport.Entities.CustomNumberFixTypes prefixTypeRight = value;

				if (IsLoading)
					this.LoadSpan.PrefixType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.PrefixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.prefixType != prefixTypeRight)
						this.LoadSpan.PrefixType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.prefixType = prefixTypeRight; 
			}
		}

		/// <summary> The SuffixType property of the Entity ProblemCustomNumberConfig</summary>
		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes SuffixType
		{
			get 
			{
				// Lazy-load check for SuffixType.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SuffixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SuffixType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SuffixType.Load = true;
					}

					Fenvolia.cSupport.Services.ProblemCustomNumberConfigService.Fill((ProblemCustomNumberConfig)this);
				}
				
				return this.suffixType; 
			}
			set 
			{
				this.VerifyIsEditable();
				
				// Stored as given, with the same lack of a defined-value check as PrefixType.
				Fenvolia.cSupport.Entities.CustomNumberFixTypes suffixTypeRight = value;

				if (IsLoading)
					this.LoadSpan.SuffixType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else 
					if(this.LoadSpan.SuffixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.suffixType != suffixTypeRight)
						this.LoadSpan.SuffixType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);

				this.suffixType = suffixTypeRight; 
			}
		}

		#endregion

		#region Developer / User Code Regions
		/// <summary>
		/// Swaps in the given span object directly, unlike the constructor, which builds a new
		/// span. Every property's later state checks read the replacement.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan loadSpan)
		{
			// A null span is rejected with ArgumentNullException, so the field is never set to
			// null through this method.
			if(loadSpan == null)
				throw new System.ArgumentNullException("loadSpan");
			else
				this.loadSpan = loadSpan;
		}		

		/// <summary>
		/// Adds nothing to the base behaviour, so read-only handling is entirely EntityBase's.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
