/*
 * Records which of a schedule's thirteen LoadSpanProperty fields and three related spans (one
 * IncidentLoadSpan and two IncidentStatusLoadSpan) should be loaded, and tracks a State per member
 * that can be Dirty. Each member is created lazily by its getter, so the copy constructor, the
 * aggregate checks and Merge create members on whichever instance they read. The copy constructor,
 * LoadProperties, IsBaseDirty, Merge and LoadAllProperties all walk the same sixteen members, so a
 * new field has to be added to each of them or it is left out of that step.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A loadspan that provides additional control over lazy-loading behavior.
	/// </summary>
	public abstract class ScheduleLoadSpanBase : LoadSpanBase
	{
				/// <summary>
				/// These backing fields stay null until their getter first runs. Code in this class
				/// reads them only through the getters, except the copy constructor, which assigns
				/// the three nested spans directly.
				/// </summary>
				private LoadSpanProperty startDate;
		private LoadSpanProperty warningInterval;
		private LoadSpanProperty generationInterval;
		private LoadSpanProperty endAfterOcc;
		private LoadSpanProperty endDate;
		private LoadSpanProperty occurrenceCount;
		private LoadSpanProperty scheduleData1;
		private LoadSpanProperty scheduleData2;
		private LoadSpanProperty scheduleData3;
		private LoadSpanProperty scheduleCompleted;
		private LoadSpanProperty lastOccurrenceDate;
		private LoadSpanProperty scheduleType;
		private LoadSpanProperty recurrenceType;
		private IncidentLoadSpan baseIncident;
		private IncidentStatusLoadSpan startStatus;
		private IncidentStatusLoadSpan closeStatus;

		/// <summary>
		/// Starts from an empty span through this(false, null), so the copy has no instantiating
		/// span. It then copies the top-level Load flag and each property's Load flag, and it
		/// copies no State values.
		/// </summary>
		protected ScheduleLoadSpanBase(ScheduleLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			this.StartDate.Load = loadSpan.StartDate.Load;
			this.WarningInterval.Load = loadSpan.WarningInterval.Load;
			this.GenerationInterval.Load = loadSpan.GenerationInterval.Load;
			this.EndAfterOcc.Load = loadSpan.EndAfterOcc.Load;
			this.EndDate.Load = loadSpan.EndDate.Load;
			this.OccurrenceCount.Load = loadSpan.OccurrenceCount.Load;
			this.ScheduleData1.Load = loadSpan.ScheduleData1.Load;
			this.ScheduleData2.Load = loadSpan.ScheduleData2.Load;
			this.ScheduleData3.Load = loadSpan.ScheduleData3.Load;
			this.ScheduleCompleted.Load = loadSpan.ScheduleCompleted.Load;
			this.LastOccurrenceDate.Load = loadSpan.LastOccurrenceDate.Load;
			this.ScheduleType.Load = loadSpan.ScheduleType.Load;
			this.RecurrenceType.Load = loadSpan.RecurrenceType.Load;
			// A nested span is deep-copied only when the source marks it to load. Otherwise the
			// field stays null and the getter later builds a fresh span owned by this one. Reading
			// loadSpan.BaseIncident here also creates that span on the source if it was still
			// null.
			if (loadSpan.BaseIncident.Load) baseIncident = new IncidentLoadSpan(loadSpan.BaseIncident);
			if (loadSpan.StartStatus.Load) startStatus = new IncidentStatusLoadSpan(loadSpan.StartStatus);
			if (loadSpan.CloseStatus.Load) closeStatus = new IncidentStatusLoadSpan(loadSpan.CloseStatus);
		}

		/// <summary>
		/// Hands both arguments straight to LoadSpanBase. The getters below pass this as
		/// instantiatingLoadSpan when they create nested spans.
		/// </summary>
		protected ScheduleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

				/// <summary>
				/// Each getter creates its LoadSpanProperty on first access, passing this span to
				/// the constructor, and returns the same instance on every later access.
				/// </summary>
				public LoadSpanProperty StartDate
		{
			get{ if (startDate == null) startDate = new LoadSpanProperty(this); return startDate; }
		}

		public LoadSpanProperty WarningInterval
		{
			get{ if (warningInterval == null) warningInterval = new LoadSpanProperty(this); return warningInterval; }
		}

		public LoadSpanProperty GenerationInterval
		{
			get{ if (generationInterval == null) generationInterval = new LoadSpanProperty(this); return generationInterval; }
		}

		public LoadSpanProperty EndAfterOcc
		{
			get{ if (endAfterOcc == null) endAfterOcc = new LoadSpanProperty(this); return endAfterOcc; }
		}

		public LoadSpanProperty EndDate
		{
			get{ if (endDate == null) endDate = new LoadSpanProperty(this); return endDate; }
		}

		public LoadSpanProperty OccurrenceCount
		{
			get{ if (occurrenceCount == null) occurrenceCount = new LoadSpanProperty(this); return occurrenceCount; }
		}

		public LoadSpanProperty ScheduleData1
		{
			get{ if (scheduleData1 == null) scheduleData1 = new LoadSpanProperty(this); return scheduleData1; }
		}

		public LoadSpanProperty ScheduleData2
		{
			get{ if (scheduleData2 == null) scheduleData2 = new LoadSpanProperty(this); return scheduleData2; }
		}

		public LoadSpanProperty ScheduleData3
		{
			get{ if (scheduleData3 == null) scheduleData3 = new LoadSpanProperty(this); return scheduleData3; }
		}

		public LoadSpanProperty ScheduleCompleted
		{
			get{ if (scheduleCompleted == null) scheduleCompleted = new LoadSpanProperty(this); return scheduleCompleted; }
		}

		public LoadSpanProperty LastOccurrenceDate
		{
			get{ if (lastOccurrenceDate == null) lastOccurrenceDate = new LoadSpanProperty(this); return lastOccurrenceDate; }
		}

		public LoadSpanProperty ScheduleType
		{
			get{ if (scheduleType == null) scheduleType = new LoadSpanProperty(this); return scheduleType; }
		}

		public LoadSpanProperty RecurrenceType
		{
			get{ if (recurrenceType == null) recurrenceType = new LoadSpanProperty(this); return recurrenceType; }
		}

		/// <summary>
		/// Nested spans are created with loadAllProperties set to false and with this span as
		/// instantiatingLoadSpan.
		/// </summary>
		public IncidentLoadSpan BaseIncident
		{
			get{ if (baseIncident == null) baseIncident = new IncidentLoadSpan(false, this); return baseIncident; }
		}

		public IncidentStatusLoadSpan StartStatus
		{
			get{ if (startStatus == null) startStatus = new IncidentStatusLoadSpan(false, this); return startStatus; }
		}

		public IncidentStatusLoadSpan CloseStatus
		{
			get{ if (closeStatus == null) closeStatus = new IncidentStatusLoadSpan(false, this); return closeStatus; }
		}

		
		/// <summary>
		/// True when at least one of the sixteen members has Load set. For a nested span only its
		/// own Load flag counts, not the flags of its inner properties. Evaluation short-circuits
		/// left to right, so members after the first true one may stay uncreated.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return (this.StartDate.Load || this.WarningInterval.Load || this.GenerationInterval.Load || this.EndAfterOcc.Load || this.EndDate.Load || this.OccurrenceCount.Load || this.ScheduleData1.Load || this.ScheduleData2.Load || this.ScheduleData3.Load || this.ScheduleCompleted.Load || this.LastOccurrenceDate.Load || this.ScheduleType.Load || this.RecurrenceType.Load || this.BaseIncident.Load || this.StartStatus.Load || this.CloseStatus.Load);
			}
		}

		/// <summary>
		/// True when any of the sixteen members reports LoadSpanState.Dirty.
		/// ScheduleLoadSpan.IsDirty reaches this check through base.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					this.StartDate.State.Equals(LoadSpanState.Dirty) || this.WarningInterval.State.Equals(LoadSpanState.Dirty) || this.GenerationInterval.State.Equals(LoadSpanState.Dirty) || this.EndAfterOcc.State.Equals(LoadSpanState.Dirty) || this.EndDate.State.Equals(LoadSpanState.Dirty) || this.OccurrenceCount.State.Equals(LoadSpanState.Dirty) || this.ScheduleData1.State.Equals(LoadSpanState.Dirty) || this.ScheduleData2.State.Equals(LoadSpanState.Dirty) || this.ScheduleData3.State.Equals(LoadSpanState.Dirty) || this.ScheduleCompleted.State.Equals(LoadSpanState.Dirty) || this.LastOccurrenceDate.State.Equals(LoadSpanState.Dirty) || this.ScheduleType.State.Equals(LoadSpanState.Dirty) || this.RecurrenceType.State.Equals(LoadSpanState.Dirty) || this.BaseIncident.State.Equals(LoadSpanState.Dirty) || this.StartStatus.State.Equals(LoadSpanState.Dirty) || this.CloseStatus.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		/// <summary>
		/// Combines another schedule span into this one in two passes. First the Load flags are
		/// ORed, so a flag can be turned on but never off: StartDate.Load false here and true in
		/// the argument gives true, while true here and false there stays true. Nested spans are
		/// merged recursively only when the argument's span has Load set.
		/// </summary>
		internal virtual void Merge(ScheduleLoadSpan loadSpan)
		{
			this.StartDate.Load = this.StartDate.Load || loadSpan.StartDate.Load;
			this.WarningInterval.Load = this.WarningInterval.Load || loadSpan.WarningInterval.Load;
			this.GenerationInterval.Load = this.GenerationInterval.Load || loadSpan.GenerationInterval.Load;
			this.EndAfterOcc.Load = this.EndAfterOcc.Load || loadSpan.EndAfterOcc.Load;
			this.EndDate.Load = this.EndDate.Load || loadSpan.EndDate.Load;
			this.OccurrenceCount.Load = this.OccurrenceCount.Load || loadSpan.OccurrenceCount.Load;
			this.ScheduleData1.Load = this.ScheduleData1.Load || loadSpan.ScheduleData1.Load;
			this.ScheduleData2.Load = this.ScheduleData2.Load || loadSpan.ScheduleData2.Load;
			this.ScheduleData3.Load = this.ScheduleData3.Load || loadSpan.ScheduleData3.Load;
			this.ScheduleCompleted.Load = this.ScheduleCompleted.Load || loadSpan.ScheduleCompleted.Load;
			this.LastOccurrenceDate.Load = this.LastOccurrenceDate.Load || loadSpan.LastOccurrenceDate.Load;
			this.ScheduleType.Load = this.ScheduleType.Load || loadSpan.ScheduleType.Load;
			this.RecurrenceType.Load = this.RecurrenceType.Load || loadSpan.RecurrenceType.Load;
			if (loadSpan.BaseIncident.Load) BaseIncident.Merge(loadSpan.BaseIncident);
			if (loadSpan.StartStatus.Load) StartStatus.Merge(loadSpan.StartStatus);
			if (loadSpan.CloseStatus.Load) CloseStatus.Merge(loadSpan.CloseStatus);
			// The second pass copies every State from the argument, including for members whose
			// Load flag the argument left false. After Merge each state therefore matches
			// loadSpan's, whatever this span held before.
			this.StartDate.SetState(loadSpan.StartDate.State);
			this.WarningInterval.SetState(loadSpan.WarningInterval.State);
			this.GenerationInterval.SetState(loadSpan.GenerationInterval.State);
			this.EndAfterOcc.SetState(loadSpan.EndAfterOcc.State);
			this.EndDate.SetState(loadSpan.EndDate.State);
			this.OccurrenceCount.SetState(loadSpan.OccurrenceCount.State);
			this.ScheduleData1.SetState(loadSpan.ScheduleData1.State);
			this.ScheduleData2.SetState(loadSpan.ScheduleData2.State);
			this.ScheduleData3.SetState(loadSpan.ScheduleData3.State);
			this.ScheduleCompleted.SetState(loadSpan.ScheduleCompleted.State);
			this.LastOccurrenceDate.SetState(loadSpan.LastOccurrenceDate.State);
			this.ScheduleType.SetState(loadSpan.ScheduleType.State);
			this.RecurrenceType.SetState(loadSpan.RecurrenceType.State);
			this.BaseIncident.SetState(loadSpan.BaseIncident.State);
			this.StartStatus.SetState(loadSpan.StartStatus.State);
			this.CloseStatus.SetState(loadSpan.CloseStatus.State);
		}
		
		/// <summary>
		/// Sets Load on all sixteen members, creating any that do not exist yet. For the three
		/// nested spans this sets only their own Load flag and does not call their
		/// LoadAllProperties, so their inner properties keep whatever flags they had.
		/// </summary>
		public override void LoadAllProperties()
		{
			StartDate.Load = true;
			WarningInterval.Load = true;
			GenerationInterval.Load = true;
			EndAfterOcc.Load = true;
			EndDate.Load = true;
			OccurrenceCount.Load = true;
			ScheduleData1.Load = true;
			ScheduleData2.Load = true;
			ScheduleData3.Load = true;
			ScheduleCompleted.Load = true;
			LastOccurrenceDate.Load = true;
			ScheduleType.Load = true;
			RecurrenceType.Load = true;
			BaseIncident.Load = true;
			StartStatus.Load = true;
			CloseStatus.Load = true;
		}
	}
}
