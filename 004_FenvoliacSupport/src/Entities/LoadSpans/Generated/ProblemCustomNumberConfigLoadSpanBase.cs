/*
 * Tracks which of sixteen values of a problem custom number configuration should be loaded and
 * what change state each carries. Every value owns a flag-and-state pair that its property getter
 * builds lazily, passing this span to the pair, and each constructor and method reads pairs
 * through those getters. The copy constructor clones load flags from another span, and Merge ORs
 * another span's flags into this one and passes its states on. LoadAllProperties flags all sixteen
 * values, and LoadProperties and IsBaseDirty reduce the sixteen pairs to a single boolean. A value
 * added here must appear in the field list, a getter, the copy constructor, both summaries, Merge
 * and LoadAllProperties, or the member that lacks it will skip it.
 */
using System;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Provides the base class for the <see cref="ProblemCustomNumberConfigLoadSpan"/> helper class.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be used directly in the context of a controller/view or display renderer.
	/// Changes here will be lost on generation.
	/// </remarks>
	public abstract class ProblemCustomNumberConfigLoadSpanBase : LoadSpanBase
	{
		#region Fields

		/// <summary>
		/// Sixteen backing fields, one per value. Each is null until its getter first runs, and
		/// nothing in this class sets it back to null.
		/// </summary>
		private LoadSpanProperty enable;
		private LoadSpanProperty autoGenerate;
		private LoadSpanProperty requireOnSave;
		private LoadSpanProperty readOnlyOnceSaved;
		private LoadSpanProperty customPrefix;
		private LoadSpanProperty customSuffix;
		private LoadSpanProperty prefixSeparator;
		private LoadSpanProperty suffixSeparator;
		private LoadSpanProperty sequenceStart;
		private LoadSpanProperty sequenceEnd;
		private LoadSpanProperty lastSequenceDate;
		private LoadSpanProperty lastSequenceNumber;
		private LoadSpanProperty restartSequence;
		private LoadSpanProperty customLabel;
		private LoadSpanProperty prefixType;
		private LoadSpanProperty suffixType;

		#endregion Fields
		#region Constructors

		/// <summary>
		/// Starts from an empty span through the other constructor with no instantiating span. It
		/// then copies the span-level Load and the sixteen per-value Load flags in field order.
		/// State is not copied, so a copy of a dirty span starts with whatever state the fresh
		/// pairs hold.
		/// </summary>
		protected ProblemCustomNumberConfigLoadSpanBase(
			ProblemCustomNumberConfigLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Set load for whole load span.
			this.Load = loadSpan.Load;
			// Reading each source getter can create pairs on the source as well as on this span.
			this.Enable.Load = loadSpan.Enable.Load;
			this.AutoGenerate.Load = loadSpan.AutoGenerate.Load;
			this.RequireOnSave.Load = loadSpan.RequireOnSave.Load;
			this.ReadOnlyOnceSaved.Load = loadSpan.ReadOnlyOnceSaved.Load;
			this.CustomPrefix.Load = loadSpan.CustomPrefix.Load;
			this.CustomSuffix.Load = loadSpan.CustomSuffix.Load;
			this.PrefixSeparator.Load = loadSpan.PrefixSeparator.Load;
			this.SuffixSeparator.Load = loadSpan.SuffixSeparator.Load;
			this.SequenceStart.Load = loadSpan.SequenceStart.Load;
			this.SequenceEnd.Load = loadSpan.SequenceEnd.Load;
			this.LastSequenceDate.Load = loadSpan.LastSequenceDate.Load;
			this.LastSequenceNumber.Load = loadSpan.LastSequenceNumber.Load;
			this.RestartSequence.Load = loadSpan.RestartSequence.Load;
			this.CustomLabel.Load = loadSpan.CustomLabel.Load;
			this.PrefixType.Load = loadSpan.PrefixType.Load;
			this.SuffixType.Load = loadSpan.SuffixType.Load;
		}

		/// <summary>
		/// Forwards both arguments to LoadSpanBase unchanged; the copy constructor passes false and
		/// null here.
		/// </summary>
		protected ProblemCustomNumberConfigLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors
	
		#region Properties

		/// <summary>
		/// Every getter follows the same pattern: check the field, create the pair if it is null,
		/// and return it. Two calls therefore return the same object.
		/// </summary>
		public LoadSpanProperty Enable
		{
			get
			{
				if (this.enable == null)
				{
					// The pair receives this span, not the instantiating span given to the
					// constructor.
					this.enable = new LoadSpanProperty(this);
				}
				return this.enable;
			}
		}

		public LoadSpanProperty AutoGenerate
		{
			get
			{
				if (this.autoGenerate == null)
				{
					this.autoGenerate = new LoadSpanProperty(this);
				}
				return this.autoGenerate;
			}
		}

		public LoadSpanProperty RequireOnSave
		{
			get
			{
				if (this.requireOnSave == null)
				{
					this.requireOnSave = new LoadSpanProperty(this);
				}
				return this.requireOnSave;
			}
		}

		public LoadSpanProperty ReadOnlyOnceSaved
		{
			get
			{
				if (this.readOnlyOnceSaved == null)
				{
					this.readOnlyOnceSaved = new LoadSpanProperty(this);
				}
				return this.readOnlyOnceSaved;
			}
		}

		public LoadSpanProperty CustomPrefix
		{
			get
			{
				if (this.customPrefix == null)
				{
					this.customPrefix = new LoadSpanProperty(this);
				}
				return this.customPrefix;
			}
		}

		public LoadSpanProperty CustomSuffix
		{
			get
			{
				if (this.customSuffix == null)
				{
					this.customSuffix = new LoadSpanProperty(this);
				}
				return this.customSuffix;
			}
		}

		public LoadSpanProperty PrefixSeparator
		{
			get
			{
				if (this.prefixSeparator == null)
				{
					this.prefixSeparator = new LoadSpanProperty(this);
				}
				return this.prefixSeparator;
			}
		}

		public LoadSpanProperty SuffixSeparator
		{
			get
			{
				if (this.suffixSeparator == null)
				{
					this.suffixSeparator = new LoadSpanProperty(this);
				}
				return this.suffixSeparator;
			}
		}

		public LoadSpanProperty SequenceStart
		{
			get
			{
				if (this.sequenceStart == null)
				{
					this.sequenceStart = new LoadSpanProperty(this);
				}
				return this.sequenceStart;
			}
		}

		public LoadSpanProperty SequenceEnd
		{
			get
			{
				if (this.sequenceEnd == null)
				{
					this.sequenceEnd = new LoadSpanProperty(this);
				}
				return this.sequenceEnd;
			}
		}

		public LoadSpanProperty LastSequenceDate
		{
			get
			{
				if (this.lastSequenceDate == null)
				{
					this.lastSequenceDate = new LoadSpanProperty(this);
				}
				return this.lastSequenceDate;
			}
		}

		public LoadSpanProperty LastSequenceNumber
		{
			get
			{
				if (this.lastSequenceNumber == null)
				{
					this.lastSequenceNumber = new LoadSpanProperty(this);
				}
				return this.lastSequenceNumber;
			}
		}

		public LoadSpanProperty RestartSequence
		{
			get
			{
				if (this.restartSequence == null)
				{
					this.restartSequence = new LoadSpanProperty(this);
				}
				return this.restartSequence;
			}
		}

		public LoadSpanProperty CustomLabel
		{
			get
			{
				if (this.customLabel == null)
				{
					this.customLabel = new LoadSpanProperty(this);
				}
				return this.customLabel;
			}
		}

		public LoadSpanProperty PrefixType
		{
			get
			{
				if (this.prefixType == null)
				{
					this.prefixType = new LoadSpanProperty(this);
				}
				return this.prefixType;
			}
		}

		public LoadSpanProperty SuffixType
		{
			get
			{
				if (this.suffixType == null)
				{
					this.suffixType = new LoadSpanProperty(this);
				}
				return this.suffixType;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Ignores the span-level Load set by the copy constructor; only the sixteen per-value
		/// flags count, so a span with none of them flagged returns false.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// A short-circuit OR over sixteen flags in field order. For example, with only
				// SuffixType flagged, all sixteen getters run and all sixteen pairs get created
				// before true comes back. With Enable flagged, only Enable's getter runs.
				return 
					this.Enable.Load ||
					this.AutoGenerate.Load ||
					this.RequireOnSave.Load ||
					this.ReadOnlyOnceSaved.Load ||
					this.CustomPrefix.Load ||
					this.CustomSuffix.Load ||
					this.PrefixSeparator.Load ||
					this.SuffixSeparator.Load ||
					this.SequenceStart.Load ||
					this.SequenceEnd.Load ||
					this.LastSequenceDate.Load ||
					this.LastSequenceNumber.Load ||
					this.RestartSequence.Load ||
					this.CustomLabel.Load ||
					this.PrefixType.Load ||
					this.SuffixType.Load;
			}
		}

		/// <summary>
		/// Reports only the per-value states; the span-level Load is not consulted.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// True as soon as any pair's State equals LoadSpanState.Dirty. Like
				// LoadProperties, it stops at the first match and may allocate the pairs it
				// reaches.
				return 
					this.Enable.State.Equals(LoadSpanState.Dirty) ||
					this.AutoGenerate.State.Equals(LoadSpanState.Dirty) ||
					this.RequireOnSave.State.Equals(LoadSpanState.Dirty) ||
					this.ReadOnlyOnceSaved.State.Equals(LoadSpanState.Dirty) ||
					this.CustomPrefix.State.Equals(LoadSpanState.Dirty) ||
					this.CustomSuffix.State.Equals(LoadSpanState.Dirty) ||
					this.PrefixSeparator.State.Equals(LoadSpanState.Dirty) ||
					this.SuffixSeparator.State.Equals(LoadSpanState.Dirty) ||
					this.SequenceStart.State.Equals(LoadSpanState.Dirty) ||
					this.SequenceEnd.State.Equals(LoadSpanState.Dirty) ||
					this.LastSequenceDate.State.Equals(LoadSpanState.Dirty) ||
					this.LastSequenceNumber.State.Equals(LoadSpanState.Dirty) ||
					this.RestartSequence.State.Equals(LoadSpanState.Dirty) ||
					this.CustomLabel.State.Equals(LoadSpanState.Dirty) ||
					this.PrefixType.State.Equals(LoadSpanState.Dirty) ||
					this.SuffixType.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Takes the concrete ProblemCustomNumberConfigLoadSpan rather than this base type. It
		/// first ORs the flags: for each value, a flag true on either side ends true, so a merge
		/// can only add flags. For example, if this span flags Enable and CustomLabel and the
		/// incoming one flags Enable and SequenceEnd, then afterwards Enable, CustomLabel and
		/// SequenceEnd are flagged and the other thirteen are not.
		/// </summary>
		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.ProblemCustomNumberConfigLoadSpan loadSpan)
		{
			// Merge the load span with the existing values and refresh the state.
			this.Enable.Load = this.Enable.Load || loadSpan.Enable.Load;
			this.AutoGenerate.Load = this.AutoGenerate.Load || loadSpan.AutoGenerate.Load;
			this.RequireOnSave.Load = this.RequireOnSave.Load || loadSpan.RequireOnSave.Load;
			this.ReadOnlyOnceSaved.Load = this.ReadOnlyOnceSaved.Load || loadSpan.ReadOnlyOnceSaved.Load;
			this.CustomPrefix.Load = this.CustomPrefix.Load || loadSpan.CustomPrefix.Load;
			this.CustomSuffix.Load = this.CustomSuffix.Load || loadSpan.CustomSuffix.Load;
			this.PrefixSeparator.Load = this.PrefixSeparator.Load || loadSpan.PrefixSeparator.Load;
			this.SuffixSeparator.Load = this.SuffixSeparator.Load || loadSpan.SuffixSeparator.Load;
			this.SequenceStart.Load = this.SequenceStart.Load || loadSpan.SequenceStart.Load;
			this.SequenceEnd.Load = this.SequenceEnd.Load || loadSpan.SequenceEnd.Load;
			this.LastSequenceDate.Load = this.LastSequenceDate.Load || loadSpan.LastSequenceDate.Load;
			this.LastSequenceNumber.Load = this.LastSequenceNumber.Load || loadSpan.LastSequenceNumber.Load;
			this.RestartSequence.Load = this.RestartSequence.Load || loadSpan.RestartSequence.Load;
			this.CustomLabel.Load = this.CustomLabel.Load || loadSpan.CustomLabel.Load;
			this.PrefixType.Load = this.PrefixType.Load || loadSpan.PrefixType.Load;
			this.SuffixType.Load = this.SuffixType.Load || loadSpan.SuffixType.Load;

			// Then each incoming state goes to the matching pair's SetState for all sixteen
			// values, whether or not either side flags them.
			this.Enable.SetState(loadSpan.Enable.State);
			this.AutoGenerate.SetState(loadSpan.AutoGenerate.State);
			this.RequireOnSave.SetState(loadSpan.RequireOnSave.State);
			this.ReadOnlyOnceSaved.SetState(loadSpan.ReadOnlyOnceSaved.State);
			this.CustomPrefix.SetState(loadSpan.CustomPrefix.State);
			this.CustomSuffix.SetState(loadSpan.CustomSuffix.State);
			this.PrefixSeparator.SetState(loadSpan.PrefixSeparator.State);
			this.SuffixSeparator.SetState(loadSpan.SuffixSeparator.State);
			this.SequenceStart.SetState(loadSpan.SequenceStart.State);
			this.SequenceEnd.SetState(loadSpan.SequenceEnd.State);
			this.LastSequenceDate.SetState(loadSpan.LastSequenceDate.State);
			this.LastSequenceNumber.SetState(loadSpan.LastSequenceNumber.State);
			this.RestartSequence.SetState(loadSpan.RestartSequence.State);
			this.CustomLabel.SetState(loadSpan.CustomLabel.State);
			this.PrefixType.SetState(loadSpan.PrefixType.State);
			this.SuffixType.SetState(loadSpan.SuffixType.State);
		}

		/// <summary>
		/// Flags all sixteen values. Since each goes through its getter, every pair exists after
		/// this call.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Enable.Load = true;
			this.AutoGenerate.Load = true;
			this.RequireOnSave.Load = true;
			this.ReadOnlyOnceSaved.Load = true;
			this.CustomPrefix.Load = true;
			this.CustomSuffix.Load = true;
			this.PrefixSeparator.Load = true;
			this.SuffixSeparator.Load = true;
			this.SequenceStart.Load = true;
			this.SequenceEnd.Load = true;
			this.LastSequenceDate.Load = true;
			this.LastSequenceNumber.Load = true;
			this.RestartSequence.Load = true;
			this.CustomLabel.Load = true;
			this.PrefixType.Load = true;
			this.SuffixType.Load = true;
		}

		#endregion Methods
	}
}
