using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNumberConfig table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public abstract class ChangeCustomNumberConfigLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Sixteen fields, each null until its getter first runs. The copy constructor,
		/// LoadProperties, IsBaseDirty, Merge and LoadAllProperties each list all sixteen in the
		/// same order; a column added to only some lists is silently skipped by the others.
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

		/// <summary>
		/// The copy begins with nothing selected and no instantiating span, then takes each Load
		/// flag from the source. Property states are not copied, so each copied property starts in
		/// whatever state a new property has.
		/// </summary>
		protected ChangeCustomNumberConfigLoadSpanBase(ChangeCustomNumberConfigLoadSpanBase loadSpan) :
			this(false, null)
		{
			// This span's own Load flag is carried over as well as the per-field flags.
			Load = loadSpan.Load;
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

		protected ChangeCustomNumberConfigLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
			// nothing to do here
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the Enable property.
		/// </summary>
		public LoadSpanProperty Enable
		{
			get
			{
				// First access creates the property bound to this span; later calls return the
				// same instance, so flags set through it persist.
				if(enable == null)
					enable = new LoadSpanProperty(this);

				return enable;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the AutoGenerate property.
		/// </summary>
		public LoadSpanProperty AutoGenerate
		{
			get
			{
				if(autoGenerate == null)
					autoGenerate = new LoadSpanProperty(this);

				return autoGenerate;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the RequireOnSave property.
		/// </summary>
		public LoadSpanProperty RequireOnSave
		{
			get
			{
				if(requireOnSave == null)
					requireOnSave = new LoadSpanProperty(this);

				return requireOnSave;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the ReadOnlyOnceSaved property.
		/// </summary>
		public LoadSpanProperty ReadOnlyOnceSaved
		{
			get
			{
				if(readOnlyOnceSaved == null)
					readOnlyOnceSaved = new LoadSpanProperty(this);

				return readOnlyOnceSaved;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the CustomPrefix property.
		/// </summary>
		public LoadSpanProperty CustomPrefix
		{
			get
			{
				if(customPrefix == null)
					customPrefix = new LoadSpanProperty(this);

				return customPrefix;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the CustomSuffix property.
		/// </summary>
		public LoadSpanProperty CustomSuffix
		{
			get
			{
				if(customSuffix == null)
					customSuffix = new LoadSpanProperty(this);

				return customSuffix;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the PrefixSeparator property.
		/// </summary>
		public LoadSpanProperty PrefixSeparator
		{
			get
			{
				if(prefixSeparator == null)
					prefixSeparator = new LoadSpanProperty(this);

				return prefixSeparator;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the SuffixSeparator property.
		/// </summary>
		public LoadSpanProperty SuffixSeparator
		{
			get
			{
				if(suffixSeparator == null)
					suffixSeparator = new LoadSpanProperty(this);

				return suffixSeparator;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the SequenceStart property.
		/// </summary>
		public LoadSpanProperty SequenceStart
		{
			get
			{
				if(sequenceStart == null)
					sequenceStart = new LoadSpanProperty(this);

				return sequenceStart;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the SequenceEnd property.
		/// </summary>
		public LoadSpanProperty SequenceEnd
		{
			get
			{
				if(sequenceEnd == null)
					sequenceEnd = new LoadSpanProperty(this);

				return sequenceEnd;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the LastSequenceDate property.
		/// </summary>
		public LoadSpanProperty LastSequenceDate
		{
			get
			{
				if(lastSequenceDate == null)
					lastSequenceDate = new LoadSpanProperty(this);

				return lastSequenceDate;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the LastSequenceNumber property.
		/// </summary>
		public LoadSpanProperty LastSequenceNumber
		{
			get
			{
				if(lastSequenceNumber == null)
					lastSequenceNumber = new LoadSpanProperty(this);

				return lastSequenceNumber;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the RestartSequence property.
		/// </summary>
		public LoadSpanProperty RestartSequence
		{
			get
			{
				if(restartSequence == null)
					restartSequence = new LoadSpanProperty(this);

				return restartSequence;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the CustomLabel property.
		/// </summary>
		public LoadSpanProperty CustomLabel
		{
			get
			{
				if(customLabel == null)
					customLabel = new LoadSpanProperty(this);

				return customLabel;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the PrefixType property.
		/// </summary>
		public LoadSpanProperty PrefixType
		{
			get
			{
				if(prefixType == null)
					prefixType = new LoadSpanProperty(this);

				return prefixType;
			}
		}

		/// <summary>
		/// Represents the LoadSpanProperty for the SuffixType property.
		/// </summary>
		public LoadSpanProperty SuffixType
		{
			get
			{
				if(suffixType == null)
					suffixType = new LoadSpanProperty(this);

				return suffixType;
			}
		}

		/// <summary>
		/// Returns true if any property of the LoadSpan is to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True when any one of the sixteen fields is selected, false when none is. The
				// span's own Load flag is not part of this test, and reading every property here
				// builds any not yet created.
				return 
					Enable.Load || 
					AutoGenerate.Load || 
					RequireOnSave.Load || 
					ReadOnlyOnceSaved.Load || 
					CustomPrefix.Load || 
					CustomSuffix.Load || 
					PrefixSeparator.Load || 
					SuffixSeparator.Load || 
					SequenceStart.Load || 
					SequenceEnd.Load || 
					LastSequenceDate.Load || 
					LastSequenceNumber.Load || 
					RestartSequence.Load || 
					CustomLabel.Load || 
					PrefixType.Load || 
					SuffixType.Load || 
					false;
			}
		}

		/// <summary>
		/// Returns true if the LoadSpan has any dirty properties that need to be saved.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// A single dirty field is enough. The trailing false only lets every line end with
				// the same operator.
				return 
					Enable.State.Equals(LoadSpanState.Dirty) || 
					AutoGenerate.State.Equals(LoadSpanState.Dirty) || 
					RequireOnSave.State.Equals(LoadSpanState.Dirty) || 
					ReadOnlyOnceSaved.State.Equals(LoadSpanState.Dirty) || 
					CustomPrefix.State.Equals(LoadSpanState.Dirty) || 
					CustomSuffix.State.Equals(LoadSpanState.Dirty) || 
					PrefixSeparator.State.Equals(LoadSpanState.Dirty) || 
					SuffixSeparator.State.Equals(LoadSpanState.Dirty) || 
					SequenceStart.State.Equals(LoadSpanState.Dirty) || 
					SequenceEnd.State.Equals(LoadSpanState.Dirty) || 
					LastSequenceDate.State.Equals(LoadSpanState.Dirty) || 
					LastSequenceNumber.State.Equals(LoadSpanState.Dirty) || 
					RestartSequence.State.Equals(LoadSpanState.Dirty) || 
					CustomLabel.State.Equals(LoadSpanState.Dirty) || 
					PrefixType.State.Equals(LoadSpanState.Dirty) || 
					SuffixType.State.Equals(LoadSpanState.Dirty) || 
					false;
			}
		}

		/// <summary>
		/// Merges the LoadSPan properties with another load span.  This will only evaluate the load span properties
		/// that are available on both types of LoadSpans.
		/// </summary>
		internal virtual void Merge(ChangeCustomNumberConfigLoadSpan loadSpan)
		{
			// Each flag is ORed with the other span's, so merging can only widen a selection:
			// {Enable, CustomPrefix} merged with {CustomPrefix, SequenceEnd} selects those three.
			// A null loadSpan throws a NullReferenceException.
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

			// States are passed on only after all Load flags are merged. What SetState keeps is
			// decided by LoadSpanProperty.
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
		/// Causes all LoadSpan properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Sets all sixteen field flags. This span's own Load flag is left unchanged, so it can
			// differ from what LoadProperties reports.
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
	}
}
