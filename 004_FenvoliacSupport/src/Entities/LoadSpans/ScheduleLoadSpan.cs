/*
 * Extends the generated schedule load span with six display properties, which in this class only
 * carry a Dirty state for audit. UpdateCustomDisplayPropertiesForAudit copies dirtiness from the
 * underlying schedule fields onto these display properties, so it reads meaningful results only
 * after the underlying states have been set, for example by Merge. The display properties take no
 * part in LoadProperties, IsDirty, Merge or LoadAllProperties, which all delegate unchanged to the
 * generated base.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// A loadspan that provides additional control over lazy-loading behavior.
	/// </summary>
	public class ScheduleLoadSpan : Generated.ScheduleLoadSpanBase
	{
		/// <summary>
		/// Backing fields for the display properties, created lazily by their getters in the same
		/// way as the generated members.
		/// </summary>
		private LoadSpanProperty recurrencePatternDisplay;
		private LoadSpanProperty endAfterOccDisplay;
		private LoadSpanProperty endByDateDisplay;
		private LoadSpanProperty closedStatusDisplay;
		private LoadSpanProperty generationIntervalDisplay;
		private LoadSpanProperty warningIntervalDisplay;

		#region Constructors

		public ScheduleLoadSpan() : this(false, null)
		{
		}

		public ScheduleLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal ScheduleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Copies only the generated members' Load flags, so the six display properties start
		/// uncreated in the copy.
		/// </summary>
		internal ScheduleLoadSpan(ScheduleLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion Constructors

		#region Properties
		
		public LoadSpanProperty RecurrencePatternDisplay
		{
			get{ if (recurrencePatternDisplay == null) recurrencePatternDisplay = new LoadSpanProperty(this); return recurrencePatternDisplay; }
		}
		
		public LoadSpanProperty EndAfterOccDisplay
		{
			get{ if (endAfterOccDisplay == null) endAfterOccDisplay = new LoadSpanProperty(this); return endAfterOccDisplay; }
		}
		
		public LoadSpanProperty EndByDateDisplay
		{
			get{ if (endByDateDisplay == null) endByDateDisplay = new LoadSpanProperty(this); return endByDateDisplay; }
		}
		
		public LoadSpanProperty ClosedStatusDisplay
		{
			get{ if (closedStatusDisplay == null) closedStatusDisplay = new LoadSpanProperty(this); return closedStatusDisplay; }
		}
		
		public LoadSpanProperty GenerationIntervalDisplay
		{
			get{ if (generationIntervalDisplay == null) generationIntervalDisplay = new LoadSpanProperty(this); return generationIntervalDisplay; }
		}
		
		public LoadSpanProperty WarningIntervalDisplay
		{
			get{ if (warningIntervalDisplay == null) warningIntervalDisplay = new LoadSpanProperty(this); return warningIntervalDisplay; }
		}
		
		#endregion Properties

		#region Base Members

		internal override bool LoadProperties
		{
			get
			{
				return (base.LoadProperties);
			}
		}
		
		/// <summary>
		/// The base qualifier selects the generated IsBaseDirty, so only the sixteen generated
		/// members are checked and the display properties are ignored.
		/// </summary>
		public bool IsDirty
		{
			get { return base.IsBaseDirty; }
		}

		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(ScheduleLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
		
		#endregion Base Members

		/// <summary>
		/// Marks each display property Dirty when any field it is derived from is Dirty. It never
		/// clears a state, so a display property that is already Dirty stays Dirty even when its
		/// sources are clean.
		/// </summary>
		internal void UpdateCustomDisplayPropertiesForAudit()
		{
			UpdateRecurrencePatternDisplayForAudit();
			UpdateEndAfterOccDisplayForAudit();
			UpdateEndByDateDisplayForAudit();
			UpdateClosedStatusDisplayForAudit();
			UpdateGenerationIntervalDisplayForAudit();
			UpdateWarningIntervalDisplayForAudit();
		}

		private void UpdateRecurrencePatternDisplayForAudit()
		{
			// The pattern depends on four fields. For example, if only ScheduleData2 is Dirty,
			// RecurrencePatternDisplay still becomes Dirty.
			if (this.RecurrenceType.State == LoadSpanState.Dirty || this.ScheduleData1.State == LoadSpanState.Dirty || this.ScheduleData2.State == LoadSpanState.Dirty || this.ScheduleData3.State == LoadSpanState.Dirty)
			{
				this.RecurrencePatternDisplay.SetState(LoadSpanState.Dirty);
			}
		}

	    private void UpdateEndAfterOccDisplayForAudit()
		{
			if (this.EndAfterOcc.State == LoadSpanState.Dirty)
			{
				this.EndAfterOccDisplay.SetState(LoadSpanState.Dirty);
			}
		}

		private void UpdateEndByDateDisplayForAudit()
		{
			if (this.EndDate.State == LoadSpanState.Dirty)
			{
				this.EndByDateDisplay.SetState(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Checks the State of CloseStatus, the nested IncidentStatusLoadSpan itself, not the
		/// states of its inner properties.
		/// </summary>
		private void UpdateClosedStatusDisplayForAudit()
		{
			if (this.CloseStatus.State == LoadSpanState.Dirty)
			{
				this.ClosedStatusDisplay.SetState(LoadSpanState.Dirty);
			}
		}

		private void UpdateGenerationIntervalDisplayForAudit()
		{
			if (this.GenerationInterval.State == LoadSpanState.Dirty)
			{
				this.GenerationIntervalDisplay.SetState(LoadSpanState.Dirty);
			}
		}
		private void UpdateWarningIntervalDisplayForAudit()
		{
			if (this.WarningInterval.State == LoadSpanState.Dirty)
			{
				this.WarningIntervalDisplay.SetState(LoadSpanState.Dirty);
			}
		}
	}
}
