/*
 * Carries the load plan for an incident custom number configuration: sixteen columns, each a
 * LoadSpanProperty owned by this span, and no nested spans. A column's property object is built
 * only when its getter first runs. The copy constructor, LoadProperties, IsBaseDirty, Merge and
 * LoadAllProperties each list all sixteen columns in the same order, from Enable to SuffixType. A
 * new column therefore has to be added in six places: the field, the property and those five
 * members. If one is missed, that column silently drops out of copying, merging, dirty detection
 * or load-all.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentCustomNumberConfigLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		/// <summary>
		/// All sixteen fields stay null until the matching property is read. Only the copy
		/// constructor and the methods below read them, and they do so through the properties, so
		/// each field is allocated on first use.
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
		
		#region constructor
		/// <summary>
		/// The source span must not be null. Chaining to this(false, null) gives a span with no
		/// instantiating span. The sixteen assignments then copy each Load flag one to one, so a
		/// source with only SequenceStart and SequenceEnd loading yields a copy with just those two
		/// columns loading. States are not copied.
		/// </summary>
		protected IncidentCustomNumberConfigLoadSpanBase(IncidentCustomNumberConfigLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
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
		/// Forwards loadAllProperties and the instantiating span to LoadSpanBase without any
		/// change.
		/// </summary>
		protected IncidentCustomNumberConfigLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty Enable
		{
			get
			{
				if (this.enable == null)
				{
					// Created on the first read with this span as owner and kept for later reads.
					// The other fifteen getters below follow the same pattern.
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
					// Reading this column creates its property object even when nothing sets its
					// flag. This can happen from Merge or IsBaseDirty, which read every column.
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
					// Like the other columns, this one carries only a Load flag and a state here.
					// The value the column holds is not part of this class.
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
		
		internal virtual bool LoadProperties
		{
			get
			{
				// Evaluated left to right and stopped at the first true flag. If only
				// SuffixType.Load is set, all sixteen getters run before the result is true. If
				// Enable.Load is set, the other fifteen getters are not called by this check.
				return (this.Enable.Load || this.AutoGenerate.Load || this.RequireOnSave.Load ||
					this.ReadOnlyOnceSaved.Load || this.CustomPrefix.Load || this.CustomSuffix.Load ||
					this.PrefixSeparator.Load || this.SuffixSeparator.Load || this.SequenceStart.Load ||
					this.SequenceEnd.Load || this.LastSequenceDate.Load || this.LastSequenceNumber.Load ||
					this.RestartSequence.Load || this.CustomLabel.Load || this.PrefixType.Load ||
					this.SuffixType.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				// True as soon as one column's State equals LoadSpanState.Dirty. Because of the
				// short-circuit, a dirty Enable means the other fifteen columns are not examined.
				return (this.Enable.State.Equals(LoadSpanState.Dirty) ||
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
				        this.SuffixType.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentCustomNumberConfigLoadSpan loadSpan)
		{
			// Each flag becomes this flag OR the other span's flag, so the result is the union of
			// the two load plans. Example: this span loads Enable and CustomPrefix, and the other
			// loads CustomPrefix and LastSequenceNumber. After the merge, Enable, CustomPrefix and
			// LastSequenceNumber are loading and the other thirteen columns are not. No flag is
			// ever cleared.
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
			// Run after all sixteen flags are combined. Every column takes the other span's state
			// through SetState, including columns that neither span loads, so state is copied
			// column by column and not only for loaded columns.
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
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			// Turns on all sixteen column flags in one pass, after which LoadProperties is true.
			// The span-level Load flag is not set here.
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
		
		#endregion
	} // end class IncidentCustomNumberConfigLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
