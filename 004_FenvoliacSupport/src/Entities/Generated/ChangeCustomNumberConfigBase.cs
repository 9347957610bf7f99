/*
 * Holds the settings that drive custom numbering for changes: on/off and save flags, prefix and
 * suffix text with their separators and types, the sequence range, the last generated number and
 * date, a restart flag and a label. Every property follows one pattern: a protected backing field,
 * a lazy getter and a setter. The getter asks ChangeCustomNumberConfigService.Fill for data when
 * its load span entry is Unloaded on an entity that is neither new nor loading. The setter checks
 * editability, then moves the entry to Loaded during a load or to Dirty on a real change. All
 * entries live in one load span object, which the derived entity also queries, for example for
 * whether SequenceEnd is Dirty.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Represents the ChangeCustomNumberConfig Entity Base Class.
	/// </summary>
	public abstract class ChangeCustomNumberConfigBase : EntityBase
	{
		#region Private Instance Variables

		protected System.Boolean enable;
		protected System.Boolean autoGenerate;
		protected System.Boolean requireOnSave;
		protected System.Boolean readOnlyOnceSaved;
		/// <summary>
		/// The four text fields start as empty strings, matching what their setters store for null,
		/// so a new entity never returns null from them.
		/// </summary>
		protected System.String customPrefix = string.Empty;
		protected System.String customSuffix = string.Empty;
		protected System.String prefixSeparator = string.Empty;
		protected System.String suffixSeparator = string.Empty;
		/// <summary>
		/// Sequence bounds and the last number start at 0 and the booleans at false until loaded or
		/// set.
		/// </summary>
		protected System.Int32 sequenceStart;
		protected System.Int32 sequenceEnd;
		/// <summary>
		/// Starts at DateTime.MinValue, which a new entity reports from LastSequenceDate until a
		/// value is written.
		/// </summary>
		protected System.DateTime lastSequenceDate = System.DateTime.MinValue;
		protected System.Int32 lastSequenceNumber;
		protected System.Boolean restartSequence;
		protected System.String customLabel = string.Empty;
		/// <summary>
		/// Both type fields start as -1 cast to CustomNumberFixTypes. C# lets an enum field hold a
		/// number with no named member, and the setters accept any value the same way.
		/// </summary>
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes prefixType = (Fenvolia.cSupport.Entities.CustomNumberFixTypes) ( -1 );
		protected Fenvolia.cSupport.Entities.CustomNumberFixTypes suffixType = (Fenvolia.cSupport.Entities.CustomNumberFixTypes) ( -1 );

		// Entity loadSpan
		private Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan loadSpan;

		#endregion	// Private Instance Variables

		#region Constructors

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNumberConfigBase"/> class.
		/// </summary>
		public ChangeCustomNumberConfigBase()
			: this( 0 )
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNumberConfigBase"/> class.
		/// </summary>
		public ChangeCustomNumberConfigBase( int identifier )
			: this( identifier, null )
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ChangeCustomNumberConfigBase"/> class.
		/// </summary>
		public ChangeCustomNumberConfigBase( int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan changeCustomNumberConfigLoadSpan )
				: base( identifier )
		{
			// With no load span a fresh one is made with false. With one given, a new load span is
			// constructed from it, so this entity does not hold the caller's object after
			// construction, unlike SetLoadSpan.
			if ( changeCustomNumberConfigLoadSpan == null )
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan( false );
			}
			else
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan( changeCustomNumberConfigLoadSpan );
			}
		}

		#endregion	// Constructors

		#region Public Properties

		/// <summary>
		/// Gets the load span.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan LoadSpan
		{
			// Returns one instance for the entity's lifetime unless SetLoadSpan replaces it. The
			// null branch creates it on first use, so the property code below can dereference the
			// result without checking.
			get
			{
				// If the instance is 'new' then create a loadSpan,
				// as we can't fill values anyway.
				if ( this.loadSpan == null )
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan( false );
				}
				return this.loadSpan;
			}
		}

		#region Enable

		public virtual System.Boolean Enable
		{
			get
			{
				// The getter fetches only on a read made outside a load. While IsLoading is set
				// the raw field is returned, so reads made during Fill do not call Fill again, and
				// a new entity always gets its in-memory value.
				if ( !IsLoading && !IsNew && this.LoadSpan.Enable.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					// The Load flag is set, with one LogLazyLoad call, the first time this entry
					// is read unloaded. If Fill leaves the entry Unloaded, each later read calls
					// Fill again but logs nothing.
					if ( !this.LoadSpan.Enable.Load )
					{
						LogLazyLoad();
						this.loadSpan.Enable.Load = true;
					}
					 // Fill receives the whole entity, and the cast needs its runtime type to be
					 // ChangeCustomNumberConfig; any other subclass of this base makes it throw
					 // InvalidCastException.
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.enable;
			}
			set
			{
				// The editability check runs first, before the value or its state is touched, so
				// it applies even when the same value is written again.
				VerifyIsEditable();
				System.Boolean newValue = value;
				if( IsLoading )
				{
					// Writes made while IsLoading is set mark the entry Loaded whatever the value,
					// so data put in during a load never counts as a change and can bring a Dirty
					// entry back to Loaded.
					this.LoadSpan.Enable.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.Enable.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.enable != newValue )
				{
					// Outside a load the entry becomes Dirty if it was Unloaded, even for an equal
					// value, since the field was never read from storage. It also becomes Dirty if
					// the value differs. An equal write to a Loaded entry leaves it Loaded, and a
					// Dirty entry stays Dirty even when set back to its original value.
					this.LoadSpan.Enable.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.enable = newValue;
			}
		}

		#endregion	// Enable

		#region AutoGenerate

		public virtual System.Boolean AutoGenerate
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.AutoGenerate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.AutoGenerate.Load )
					{
						LogLazyLoad();
						// The field can be used directly here because the condition above already
						// read LoadSpan, which creates the object when it is missing.
						this.loadSpan.AutoGenerate.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.autoGenerate;
			}
			set
			{
				VerifyIsEditable();
				System.Boolean newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.AutoGenerate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.AutoGenerate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.autoGenerate != newValue )
				{
					this.LoadSpan.AutoGenerate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.autoGenerate = newValue;
			}
		}

		#endregion	// AutoGenerate

		#region RequireOnSave

		public virtual System.Boolean RequireOnSave
		{
			get
			{
				// Each getter checks only its own entry, so reading RequireOnSave does not depend
				// on the state of Enable or AutoGenerate, even though every Fill call receives the
				// entire entity.
				if ( !IsLoading && !IsNew && this.LoadSpan.RequireOnSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.RequireOnSave.Load )
					{
						LogLazyLoad();
						this.loadSpan.RequireOnSave.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.requireOnSave;
			}
			set
			{
				VerifyIsEditable();
				System.Boolean newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.RequireOnSave.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.RequireOnSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.requireOnSave != newValue )
				{
					this.LoadSpan.RequireOnSave.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.requireOnSave = newValue;
			}
		}

		#endregion	// RequireOnSave

		#region ReadOnlyOnceSaved

		public virtual System.Boolean ReadOnlyOnceSaved
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.ReadOnlyOnceSaved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.ReadOnlyOnceSaved.Load )
					{
						LogLazyLoad();
						this.loadSpan.ReadOnlyOnceSaved.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				// Returned after Fill whether or not Fill changed it. For a new entity this is the
				// last value written, or false.
				return this.readOnlyOnceSaved;
			}
			set
			{
				VerifyIsEditable();
				System.Boolean newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.ReadOnlyOnceSaved.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.ReadOnlyOnceSaved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.readOnlyOnceSaved != newValue )
				{
					this.LoadSpan.ReadOnlyOnceSaved.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.readOnlyOnceSaved = newValue;
			}
		}

		#endregion	// ReadOnlyOnceSaved

		#region CustomPrefix

		/// <summary>
		/// A prefix that will be appended at the beginning of the number's string representation.
		/// </summary>
		public virtual System.String CustomPrefix
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.CustomPrefix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.CustomPrefix.Load )
					{
						LogLazyLoad();
						this.loadSpan.CustomPrefix.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.customPrefix;
			}
			set
			{
				VerifyIsEditable();
				// Trims before storing: "  CHG " becomes "CHG" and null becomes an empty string.
				// The change test compares this trimmed text.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.CustomPrefix.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.CustomPrefix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.customPrefix != newValue )
				{
					this.LoadSpan.CustomPrefix.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.customPrefix = newValue;
			}
		}

		#endregion	// CustomPrefix

		#region CustomSuffix

		/// <summary>
		/// A string that will be appended at the end of the number's string representation.
		/// </summary>
		public virtual System.String CustomSuffix
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.CustomSuffix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.CustomSuffix.Load )
					{
						LogLazyLoad();
						this.loadSpan.CustomSuffix.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.customSuffix;
			}
			set
			{
				VerifyIsEditable();
				// Because the new value is trimmed before the comparison, writing "-A " over a
				// loaded "-A" compares equal and leaves the entry as it was.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.CustomSuffix.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.CustomSuffix.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.customSuffix != newValue )
				{
					this.LoadSpan.CustomSuffix.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.customSuffix = newValue;
			}
		}

		#endregion	// CustomSuffix

		#region PrefixSeparator

		/// <summary>
		/// A string that will be used to separate the prefix from the generated number.
		/// </summary>
		public virtual System.String PrefixSeparator
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.PrefixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.PrefixSeparator.Load )
					{
						LogLazyLoad();
						this.loadSpan.PrefixSeparator.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.prefixSeparator;
			}
			set
			{
				VerifyIsEditable();
				// A separator made only of spaces, such as " ", is trimmed to an empty string, so
				// this setter cannot store whitespace as a separator.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.PrefixSeparator.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.PrefixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.prefixSeparator != newValue )
				{
					this.LoadSpan.PrefixSeparator.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.prefixSeparator = newValue;
			}
		}

		#endregion	// PrefixSeparator

		#region SuffixSeparator

		/// <summary>
		/// A string that will be used to separate the suffix from the generated number.
		/// </summary>
		public virtual System.String SuffixSeparator
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.SuffixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SuffixSeparator.Load )
					{
						LogLazyLoad();
						this.loadSpan.SuffixSeparator.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.suffixSeparator;
			}
			set
			{
				VerifyIsEditable();
				// String != is an ordinal, case-sensitive comparison, so a change in letter case
				// alone counts as a change and marks the entry Dirty.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.SuffixSeparator.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.SuffixSeparator.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.suffixSeparator != newValue )
				{
					this.LoadSpan.SuffixSeparator.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.suffixSeparator = newValue;
			}
		}

		#endregion	// SuffixSeparator

		#region SequenceStart

		/// <summary>
		/// First number in the sequence.
		/// </summary>
		public virtual System.Int32 SequenceStart
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.SequenceStart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SequenceStart.Load )
					{
						LogLazyLoad();
						this.loadSpan.SequenceStart.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.sequenceStart;
			}
			set
			{
				VerifyIsEditable();
				// Any Int32 is accepted, including negatives. Nothing here compares it with
				// SequenceEnd, so a start above the end is stored as given.
				System.Int32 newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.SequenceStart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.SequenceStart.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.sequenceStart != newValue )
				{
					this.LoadSpan.SequenceStart.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.sequenceStart = newValue;
			}
		}

		#endregion	// SequenceStart

		#region SequenceEnd

		/// <summary>
		/// Last number (inclusive) in the sequence.
		/// </summary>
		public virtual System.Int32 SequenceEnd
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SequenceEnd.Load )
					{
						LogLazyLoad();
						this.loadSpan.SequenceEnd.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.sequenceEnd;
			}
			set
			{
				VerifyIsEditable();
				System.Int32 newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.SequenceEnd.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.sequenceEnd != newValue )
				{
					// This is the state IsSeqEndLoadSpanDirty on the derived entity reads. With a
					// loaded end of 999, writing 1000 makes it true, and writing 999 again outside
					// a load keeps it true.
					this.LoadSpan.SequenceEnd.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.sequenceEnd = newValue;
			}
		}

		#endregion	// SequenceEnd

		#region LastSequenceDate

		/// <summary>
		/// The date and/or time the last sequence number has been generated on.
		/// </summary>
		public virtual System.DateTime LastSequenceDate
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.LastSequenceDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.LastSequenceDate.Load )
					{
						LogLazyLoad();
						this.loadSpan.LastSequenceDate.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.lastSequenceDate;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.LastSequenceDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.LastSequenceDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.lastSequenceDate != newValue )
				{
					// DateTime != compares ticks only, so a value that differs from the stored one
					// only in Kind does not mark the entry Dirty.
					this.LoadSpan.LastSequenceDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.lastSequenceDate = newValue;
			}
		}

		#endregion	// LastSequenceDate

		#region LastSequenceNumber

		/// <summary>
		/// The last generated sequence number in the sequence.
		/// </summary>
		public virtual System.Int32 LastSequenceNumber
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.LastSequenceNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.LastSequenceNumber.Load )
					{
						LogLazyLoad();
						this.loadSpan.LastSequenceNumber.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.lastSequenceNumber;
			}
			set
			{
				VerifyIsEditable();
				// The setter stores any number, with no check against SequenceStart or
				// SequenceEnd.
				System.Int32 newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.LastSequenceNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.LastSequenceNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.lastSequenceNumber != newValue )
				{
					this.LoadSpan.LastSequenceNumber.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.lastSequenceNumber = newValue;
			}
		}

		#endregion	// LastSequenceNumber

		#region RestartSequence

		public virtual System.Boolean RestartSequence
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.RestartSequence.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.RestartSequence.Load )
					{
						LogLazyLoad();
						this.loadSpan.RestartSequence.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				// A new entity returns false here until set, because the getter never calls Fill
				// while IsNew is true.
				return this.restartSequence;
			}
			set
			{
				VerifyIsEditable();
				System.Boolean newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.RestartSequence.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.RestartSequence.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.restartSequence != newValue )
				{
					this.LoadSpan.RestartSequence.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.restartSequence = newValue;
			}
		}

		#endregion	// RestartSequence

		#region CustomLabel

		public virtual System.String CustomLabel
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.CustomLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.CustomLabel.Load )
					{
						LogLazyLoad();
						this.loadSpan.CustomLabel.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.customLabel;
			}
			set
			{
				VerifyIsEditable();
				// The explicit conversion on the derived entity sets this label and four boolean
				// properties from an API object through these setters, so those values get the
				// same trimming and state tracking. It sets no other properties.
				System.String newValue = ( value == null ) ? string.Empty : value.Trim();
				if( IsLoading )
				{
					this.LoadSpan.CustomLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.CustomLabel.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.customLabel != newValue )
				{
					this.LoadSpan.CustomLabel.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.customLabel = newValue;
			}
		}

		#endregion	// CustomLabel

		#region PrefixType

		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes PrefixType
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.PrefixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.PrefixType.Load )
					{
						LogLazyLoad();
						this.loadSpan.PrefixType.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				// Until loaded or set this returns the initial -1 value, which need not match a
				// named CustomNumberFixTypes member.
				return this.prefixType;
			}
			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.CustomNumberFixTypes newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.PrefixType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.PrefixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.prefixType != newValue )
				{
					// Enum values compare by their underlying number, so writing the current type
					// again leaves a Loaded entry unchanged.
					this.LoadSpan.PrefixType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.prefixType = newValue;
			}
		}

		#endregion	// PrefixType

		#region SuffixType

		public virtual Fenvolia.cSupport.Entities.CustomNumberFixTypes SuffixType
		{
			get
			{
				if ( !IsLoading && !IsNew && this.LoadSpan.SuffixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded )
				{
					if ( !this.LoadSpan.SuffixType.Load )
					{
						LogLazyLoad();
						this.loadSpan.SuffixType.Load = true;
					}
					 Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.Fill( ( Fenvolia.cSupport.Entities.ChangeCustomNumberConfig ) this );
				}
				return this.suffixType;
			}
			set
			{
				VerifyIsEditable();
				// Any CustomNumberFixTypes value is stored, including undefined numbers such as
				// the initial -1.
				Fenvolia.cSupport.Entities.CustomNumberFixTypes newValue = value;
				if( IsLoading )
				{
					this.LoadSpan.SuffixType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if ( this.LoadSpan.SuffixType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.suffixType != newValue )
				{
					this.LoadSpan.SuffixType.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.suffixType = newValue;
			}
		}

		#endregion	// SuffixType

		#endregion	// Public Properties

		#region Internal Methods

		/// <summary>
		/// Stores the given object itself, so the entity and the caller then share one load span
		/// and state changes are visible to both. Null throws ArgumentNullException and leaves the
		/// current span in place.
		/// </summary>
		internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan loadSpan )
		{
			if ( loadSpan == null )
			{
				throw new System.ArgumentNullException( "loadSpan" );
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Makes the entity ReadOnly
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion Internal Methods
	}
}
