/*
 * Records, for sixteen named properties, whether each should be loaded and what state it is in, on
 * behalf of a span from LoadSpanBase. Each property is a LoadSpanProperty that its getter creates
 * on first access and binds to this span. LoadProperties and IsBaseDirty combine the per-property
 * flags with a short-circuit OR. Merge adds another span's load requests to this one and hands
 * over its states, and LoadAllProperties switches every load flag on. The copying constructor
 * starts from an empty span and copies only load flags, never states.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	///<summary>
	/// A base class for LoadSpan classes.
	///</summary>
	public abstract class ServiceContractCustomNumberConfigLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Chains to the two-argument constructor with false and null, so the copy starts with no
		/// preloaded flags and no instantiating span. It then copies the load flags one by one.
		/// States are not copied, so each copied property keeps the state a new LoadSpanProperty
		/// starts with. A null argument throws NullReferenceException at the first read.
		/// </summary>
		protected ServiceContractCustomNumberConfigLoadSpanBase(ServiceContractCustomNumberConfigLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Copies the span-wide flag held by the base class before the sixteen per-property
			// flags.
			Load = loadSpan.Load;
		
			// Each getter on either side creates its property on first access, so this copy
			// creates all sixteen properties in both spans.
			Enable.Load = loadSpan.Enable.Load;
			AutoGenerate.Load = loadSpan.AutoGenerate.Load;
			RequireOnSave.Load = loadSpan.RequireOnSave.Load;
			ReadOnlyOnceSaved.Load = loadSpan.ReadOnlyOnceSaved.Load;
			CustomPrefix.Load = loadSpan.CustomPrefix.Load;
			CustomSuffix.Load = loadSpan.CustomSuffix.Load;
			PrefixSeparator.Load = loadSpan.PrefixSeparator.Load;
			SuffixSeparator.Load = loadSpan.SuffixSeparator.Load;
			SequenceStart.Load = loadSpan.SequenceStart.Load;
			SequenceEnd.Load = loadSpan.SequenceEnd.Load;
			LastSequenceDate.Load = loadSpan.LastSequenceDate.Load;
			LastSequenceNumber.Load = loadSpan.LastSequenceNumber.Load;
			RestartSequence.Load = loadSpan.RestartSequence.Load;
			CustomLabel.Load = loadSpan.CustomLabel.Load;
			PrefixType.Load = loadSpan.PrefixType.Load;
			SuffixType.Load = loadSpan.SuffixType.Load;
		}
	
		/// <summary>
		/// Both arguments go to LoadSpanBase unchanged, and their handling is decided there.
		/// </summary>
		protected ServiceContractCustomNumberConfigLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#region Fields
		
		/// <summary>
		/// These fields stay null until their property getter first runs. Read them only through
		/// the properties, or a null may be seen.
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
		
		#endregion
	
		#region Properties
		
		/// <summary>
		/// This lazy-creation pattern is used by every property below. The first read stores a new
		/// LoadSpanProperty bound to this span, and each later read returns that same instance, so
		/// flags set through it persist.
		/// </summary>
		public LoadSpanProperty Enable
		{
			get
			{
				if(enable == null)
				{
					enable = new LoadSpanProperty(this);
				}

				return enable;
			}
		}

		public LoadSpanProperty AutoGenerate
		{
			get
			{
				if(autoGenerate == null)
				{
					autoGenerate = new LoadSpanProperty(this);
				}

				return autoGenerate;
			}
		}

		public LoadSpanProperty RequireOnSave
		{
			get
			{
				if(requireOnSave == null)
				{
					requireOnSave = new LoadSpanProperty(this);
				}

				return requireOnSave;
			}
		}

		public LoadSpanProperty ReadOnlyOnceSaved
		{
			get
			{
				if(readOnlyOnceSaved == null)
				{
					readOnlyOnceSaved = new LoadSpanProperty(this);
				}

				return readOnlyOnceSaved;
			}
		}

		public LoadSpanProperty CustomPrefix
		{
			get
			{
				if(customPrefix == null)
				{
					customPrefix = new LoadSpanProperty(this);
				}

				return customPrefix;
			}
		}

		public LoadSpanProperty CustomSuffix
		{
			get
			{
				if(customSuffix == null)
				{
					customSuffix = new LoadSpanProperty(this);
				}

				return customSuffix;
			}
		}

		public LoadSpanProperty PrefixSeparator
		{
			get
			{
				if(prefixSeparator == null)
				{
					prefixSeparator = new LoadSpanProperty(this);
				}

				return prefixSeparator;
			}
		}

		public LoadSpanProperty SuffixSeparator
		{
			get
			{
				if(suffixSeparator == null)
				{
					suffixSeparator = new LoadSpanProperty(this);
				}

				return suffixSeparator;
			}
		}

		public LoadSpanProperty SequenceStart
		{
			get
			{
				if(sequenceStart == null)
				{
					sequenceStart = new LoadSpanProperty(this);
				}

				return sequenceStart;
			}
		}

		public LoadSpanProperty SequenceEnd
		{
			get
			{
				if(sequenceEnd == null)
				{
					sequenceEnd = new LoadSpanProperty(this);
				}

				return sequenceEnd;
			}
		}

		public LoadSpanProperty LastSequenceDate
		{
			get
			{
				if(lastSequenceDate == null)
				{
					lastSequenceDate = new LoadSpanProperty(this);
				}

				return lastSequenceDate;
			}
		}

		public LoadSpanProperty LastSequenceNumber
		{
			get
			{
				if(lastSequenceNumber == null)
				{
					lastSequenceNumber = new LoadSpanProperty(this);
				}

				return lastSequenceNumber;
			}
		}

		public LoadSpanProperty RestartSequence
		{
			get
			{
				if(restartSequence == null)
				{
					restartSequence = new LoadSpanProperty(this);
				}

				return restartSequence;
			}
		}

		public LoadSpanProperty CustomLabel
		{
			get
			{
				if(customLabel == null)
				{
					customLabel = new LoadSpanProperty(this);
				}

				return customLabel;
			}
		}

		public LoadSpanProperty PrefixType
		{
			get
			{
				if(prefixType == null)
				{
					prefixType = new LoadSpanProperty(this);
				}

				return prefixType;
			}
		}

		public LoadSpanProperty SuffixType
		{
			get
			{
				if(suffixType == null)
				{
					suffixType = new LoadSpanProperty(this);
				}

				return suffixType;
			}
		}

		#endregion
		
		#region Methods
		
		/// <summary>
		/// True as soon as any property's Load is true, and evaluation stops at the first true. For
		/// example, if only AutoGenerate.Load is true, Enable is created and read as false,
		/// AutoGenerate returns true, and the remaining fourteen are neither read nor created. The
		/// span-wide Load flag is not considered. Being virtual, a derived span can widen this
		/// test.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return Enable.Load
					|| AutoGenerate.Load
					|| RequireOnSave.Load
					|| ReadOnlyOnceSaved.Load
					|| CustomPrefix.Load
					|| CustomSuffix.Load
					|| PrefixSeparator.Load
					|| SuffixSeparator.Load
					|| SequenceStart.Load
					|| SequenceEnd.Load
					|| LastSequenceDate.Load
					|| LastSequenceNumber.Load
					|| RestartSequence.Load
					|| CustomLabel.Load
					|| PrefixType.Load
					|| SuffixType.Load
					;
			}
		}
		
		/// <summary>
		/// Works like LoadProperties but tests each property's State for LoadSpanState.Dirty. It
		/// stops at the first dirty property and creates any property it reaches that did not yet
		/// exist. Unlike LoadProperties, it is not virtual.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return Enable.State.Equals(LoadSpanState.Dirty)
					|| AutoGenerate.State.Equals(LoadSpanState.Dirty)
					|| RequireOnSave.State.Equals(LoadSpanState.Dirty)
					|| ReadOnlyOnceSaved.State.Equals(LoadSpanState.Dirty)
					|| CustomPrefix.State.Equals(LoadSpanState.Dirty)
					|| CustomSuffix.State.Equals(LoadSpanState.Dirty)
					|| PrefixSeparator.State.Equals(LoadSpanState.Dirty)
					|| SuffixSeparator.State.Equals(LoadSpanState.Dirty)
					|| SequenceStart.State.Equals(LoadSpanState.Dirty)
					|| SequenceEnd.State.Equals(LoadSpanState.Dirty)
					|| LastSequenceDate.State.Equals(LoadSpanState.Dirty)
					|| LastSequenceNumber.State.Equals(LoadSpanState.Dirty)
					|| RestartSequence.State.Equals(LoadSpanState.Dirty)
					|| CustomLabel.State.Equals(LoadSpanState.Dirty)
					|| PrefixType.State.Equals(LoadSpanState.Dirty)
					|| SuffixType.State.Equals(LoadSpanState.Dirty)
					;
			}
		}

		/// <summary>
		/// Load flags become the union of both spans, so a property requested by either side stays
		/// requested. For example, if this Enable.Load is false and the incoming one is true, the
		/// result is true, and only two false flags give false. The incoming span is not modified.
		/// </summary>
		internal virtual void Merge(ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			Enable.Load = Enable.Load || loadSpan.Enable.Load;
			AutoGenerate.Load = AutoGenerate.Load || loadSpan.AutoGenerate.Load;
			RequireOnSave.Load = RequireOnSave.Load || loadSpan.RequireOnSave.Load;
			ReadOnlyOnceSaved.Load = ReadOnlyOnceSaved.Load || loadSpan.ReadOnlyOnceSaved.Load;
			CustomPrefix.Load = CustomPrefix.Load || loadSpan.CustomPrefix.Load;
			CustomSuffix.Load = CustomSuffix.Load || loadSpan.CustomSuffix.Load;
			PrefixSeparator.Load = PrefixSeparator.Load || loadSpan.PrefixSeparator.Load;
			SuffixSeparator.Load = SuffixSeparator.Load || loadSpan.SuffixSeparator.Load;
			SequenceStart.Load = SequenceStart.Load || loadSpan.SequenceStart.Load;
			SequenceEnd.Load = SequenceEnd.Load || loadSpan.SequenceEnd.Load;
			LastSequenceDate.Load = LastSequenceDate.Load || loadSpan.LastSequenceDate.Load;
			LastSequenceNumber.Load = LastSequenceNumber.Load || loadSpan.LastSequenceNumber.Load;
			RestartSequence.Load = RestartSequence.Load || loadSpan.RestartSequence.Load;
			CustomLabel.Load = CustomLabel.Load || loadSpan.CustomLabel.Load;
			PrefixType.Load = PrefixType.Load || loadSpan.PrefixType.Load;
			SuffixType.Load = SuffixType.Load || loadSpan.SuffixType.Load;
			
			// States are not combined with OR. After all load flags are merged, each property is
			// handed the incoming span's state through SetState, and what SetState does with it is
			// decided in LoadSpanProperty.
			Enable.SetState(loadSpan.Enable.State);
			AutoGenerate.SetState(loadSpan.AutoGenerate.State);
			RequireOnSave.SetState(loadSpan.RequireOnSave.State);
			ReadOnlyOnceSaved.SetState(loadSpan.ReadOnlyOnceSaved.State);
			CustomPrefix.SetState(loadSpan.CustomPrefix.State);
			CustomSuffix.SetState(loadSpan.CustomSuffix.State);
			PrefixSeparator.SetState(loadSpan.PrefixSeparator.State);
			SuffixSeparator.SetState(loadSpan.SuffixSeparator.State);
			SequenceStart.SetState(loadSpan.SequenceStart.State);
			SequenceEnd.SetState(loadSpan.SequenceEnd.State);
			LastSequenceDate.SetState(loadSpan.LastSequenceDate.State);
			LastSequenceNumber.SetState(loadSpan.LastSequenceNumber.State);
			RestartSequence.SetState(loadSpan.RestartSequence.State);
			CustomLabel.SetState(loadSpan.CustomLabel.State);
			PrefixType.SetState(loadSpan.PrefixType.State);
			SuffixType.SetState(loadSpan.SuffixType.State);
		}
		
		/// <summary>
		/// Sets all sixteen per-property load flags to true. Their states and the span-wide Load
		/// flag are left unchanged. Afterwards LoadProperties returns true.
		/// </summary>
		public override void LoadAllProperties()
		{
			Enable.Load = true;
			AutoGenerate.Load = true;
			RequireOnSave.Load = true;
			ReadOnlyOnceSaved.Load = true;
			CustomPrefix.Load = true;
			CustomSuffix.Load = true;
			PrefixSeparator.Load = true;
			SuffixSeparator.Load = true;
			SequenceStart.Load = true;
			SequenceEnd.Load = true;
			LastSequenceDate.Load = true;
			LastSequenceNumber.Load = true;
			RestartSequence.Load = true;
			CustomLabel.Load = true;
			PrefixType.Load = true;
			SuffixType.Load = true;
		}
		
		#endregion
	}
}
