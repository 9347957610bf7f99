/*
 * Generated base load span for change schedules. It tracks which of thirteen scalar schedule
 * columns and three related spans (the base change and the start and close statuses) should be
 * loaded, and which are Dirty. Each member is a lazily created object bound to this span, so
 * touching any accessor allocates it. The copy constructor, Merge and LoadAllProperties walk the
 * same member list, and LoadProperties and IsBaseDirty fold over it with OR, so a member added to
 * one of these must be added to all five. The derived schedule span layers display properties on
 * top of several of these members.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeScheduleLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Scalar column flags; each one is null until its accessor is first read.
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
		/// <summary>
		/// Nested spans for related entities. The two status spans share a type but are separate
		/// instances, so the start status and the close status can each request different columns.
		/// </summary>
		private ChangeLoadSpan baseChange;
		private ChangeStatusLoadSpan startStatus;
		private ChangeStatusLoadSpan closeStatus;
        /// <summary>
        /// Builds a detached copy with no instantiating span, carrying the source's load flags but
        /// not its states. Nested spans are cloned only when the source wants them loaded; any left
        /// null are later created lazily, with this copy as their instantiating span.
        /// </summary>
        protected ChangeScheduleLoadSpanBase(ChangeScheduleLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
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
 			// Testing loadSpan.BaseChange.Load creates that nested span on the source if it was
 			// missing; the same holds for the two status checks below.
 			if(loadSpan.BaseChange.Load)
			{
				 this.baseChange = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(loadSpan.BaseChange);
			}
			if(loadSpan.StartStatus.Load)
			{
				 this.startStatus = new Fenvolia.cSupport.Entities.LoadSpans.ChangeStatusLoadSpan(loadSpan.StartStatus);
			}
			if(loadSpan.CloseStatus.Load)
			{
				 this.closeStatus = new Fenvolia.cSupport.Entities.LoadSpans.ChangeStatusLoadSpan(loadSpan.CloseStatus);
			} 
        }
        protected ChangeScheduleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : 
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        /// <summary>
        /// Every accessor in this class follows one pattern: create the object on first read with
        /// this span as its owner, then return that same instance, so flags set through it persist.
        /// </summary>
        public LoadSpanProperty StartDate
        {
            get
            {
                if(this.startDate == null)
                {
                    this.startDate = new LoadSpanProperty(this);
                }

                return this.startDate;
            }
        }
        public LoadSpanProperty WarningInterval
        {
            get
            {
                if(this.warningInterval == null)
                {
                    this.warningInterval = new LoadSpanProperty(this);
                }

                return this.warningInterval;
            }
        }
        public LoadSpanProperty GenerationInterval
        {
            get
            {
                if(this.generationInterval == null)
                {
                    this.generationInterval = new LoadSpanProperty(this);
                }

                return this.generationInterval;
            }
        }
        /// <summary>
        /// EndAfterOcc and EndDate feed the derived span's end-after and end-by display properties
        /// when either becomes Dirty.
        /// </summary>
        public LoadSpanProperty EndAfterOcc
        {
            get
            {
                if(this.endAfterOcc == null)
                {
                    this.endAfterOcc = new LoadSpanProperty(this);
                }

                return this.endAfterOcc;
            }
        }
        public LoadSpanProperty EndDate
        {
            get
            {
                if(this.endDate == null)
                {
                    this.endDate = new LoadSpanProperty(this);
                }
                
                return this.endDate; 
            }
        }
        public LoadSpanProperty OccurrenceCount
        {
            get
            {
                if(this.occurrenceCount == null)
                {
                    this.occurrenceCount = new LoadSpanProperty(this);
                }
                
                return this.occurrenceCount; 
            }
        }
        /// <summary>
        /// The three ScheduleData columns, together with RecurrenceType, drive the derived
        /// recurrence pattern display.
        /// </summary>
        public LoadSpanProperty ScheduleData1
        {
            get
            {
                if(this.scheduleData1 == null)
                {
                    this.scheduleData1 = new LoadSpanProperty(this);
                }
                
                return this.scheduleData1; 
            }
        }
        public LoadSpanProperty ScheduleData2
        {
            get
            {
                if(this.scheduleData2 == null)
                {
                    this.scheduleData2 = new LoadSpanProperty(this);
                }
                
                return this.scheduleData2; 
            }
        }
        public LoadSpanProperty ScheduleData3
        {
            get
            {
                if(this.scheduleData3 == null)
                {
                    this.scheduleData3 = new LoadSpanProperty(this);
                }
                
                return this.scheduleData3; 
            }
        }
        public LoadSpanProperty ScheduleCompleted
        {
            get
            {
                if(this.scheduleCompleted == null)
                {
                    this.scheduleCompleted = new LoadSpanProperty(this);
                }
                
                return this.scheduleCompleted; 
            }
        }
        public LoadSpanProperty LastOccurrenceDate
        {
            get
            {
                if(this.lastOccurrenceDate == null)
                {
                    this.lastOccurrenceDate = new LoadSpanProperty(this);
                }
                
                return this.lastOccurrenceDate; 
            }
        }
        public LoadSpanProperty ScheduleType
        {
            get
            {
                if(this.scheduleType == null)
                {
                    this.scheduleType = new LoadSpanProperty(this);
                }
                
                return this.scheduleType; 
            }
        }
        public LoadSpanProperty RecurrenceType
        {
            get
            {
                if(this.recurrenceType == null)
                {
                    this.recurrenceType = new LoadSpanProperty(this);
                }
                
                return this.recurrenceType; 
            }
        }
		/// <summary>
		/// Created with loadAllProperties false and this span as its instantiating span, like the
		/// two status spans below.
		/// </summary>
		public ChangeLoadSpan BaseChange
		{
			get
			{
				if(this.baseChange == null)
				{
					this.baseChange = new ChangeLoadSpan(false, this);
				}
				
				return this.baseChange;
			}
		}
		public ChangeStatusLoadSpan StartStatus
		{
			get
			{
				if(this.startStatus == null)
				{
					this.startStatus = new ChangeStatusLoadSpan(false, this);
				}
				
				return this.startStatus;
			}
		}
		/// <summary>
		/// Shares the ChangeStatusLoadSpan type with StartStatus but is a separate instance; the
		/// derived ClosedStatusDisplay follows its state.
		/// </summary>
		public ChangeStatusLoadSpan CloseStatus
		{
			get
			{
				if(this.closeStatus == null)
				{
					this.closeStatus = new ChangeStatusLoadSpan(false, this);
				}
				
				return this.closeStatus;
			}
		}

        /// <summary>
        /// OR of every member's Load flag, so it is true as soon as one member, scalar or nested,
        /// is flagged. For example, with only CloseStatus.Load set the result is still true. The
        /// derived span overrides this but returns the same value.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.StartDate.Load || this.WarningInterval.Load || this.GenerationInterval.Load || this.EndAfterOcc.Load || this.EndDate.Load || this.OccurrenceCount.Load || this.ScheduleData1.Load || this.ScheduleData2.Load || this.ScheduleData3.Load || this.ScheduleCompleted.Load || this.LastOccurrenceDate.Load || this.ScheduleType.Load || this.RecurrenceType.Load || this.BaseChange.Load || this.StartStatus.Load || this.CloseStatus.Load ;
            }
        }

        /// <summary>
        /// The short-circuit OR stops at the first Dirty member, so only members read up to that
        /// point are created if missing. Dirty display properties in the derived class are not part
        /// of this check.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.StartDate.State.Equals(LoadSpanState.Dirty) || this.WarningInterval.State.Equals(LoadSpanState.Dirty) || this.GenerationInterval.State.Equals(LoadSpanState.Dirty) || this.EndAfterOcc.State.Equals(LoadSpanState.Dirty) || this.EndDate.State.Equals(LoadSpanState.Dirty) || this.OccurrenceCount.State.Equals(LoadSpanState.Dirty) || this.ScheduleData1.State.Equals(LoadSpanState.Dirty) || this.ScheduleData2.State.Equals(LoadSpanState.Dirty) || this.ScheduleData3.State.Equals(LoadSpanState.Dirty) || this.ScheduleCompleted.State.Equals(LoadSpanState.Dirty) || this.LastOccurrenceDate.State.Equals(LoadSpanState.Dirty) || this.ScheduleType.State.Equals(LoadSpanState.Dirty) || this.RecurrenceType.State.Equals(LoadSpanState.Dirty) || this.BaseChange.State.Equals(LoadSpanState.Dirty) || this.StartStatus.State.Equals(LoadSpanState.Dirty) || this.CloseStatus.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Folds another schedule span into this one. Scalar Load flags are combined with OR so a
        /// request is never withdrawn: true here and false in loadSpan stays true, and false here
        /// with true in loadSpan becomes true.
        /// </summary>
        internal virtual void Merge(ChangeScheduleLoadSpan loadSpan)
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
			// Nested spans are merged recursively only when the source wants them loaded;
			// otherwise this span's nested flags are left as they are.
			if(loadSpan.BaseChange.Load)
			{
				this.BaseChange.Merge(loadSpan.BaseChange);
			}
			if(loadSpan.StartStatus.Load)
			{
				this.StartStatus.Merge(loadSpan.StartStatus);
			}
			if(loadSpan.CloseStatus.Load)
			{
				this.CloseStatus.Merge(loadSpan.CloseStatus);
			}

            // The states of all sixteen members are passed across from the source, including
            // nested spans whose load flags were not merged above.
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
            this.BaseChange.SetState(loadSpan.BaseChange.State);
            this.StartStatus.SetState(loadSpan.StartStatus.State);
            this.CloseStatus.SetState(loadSpan.CloseStatus.State);
        }
       
        /// <summary>
        /// Sets Load on each nested span itself, not on its columns; which columns of the related
        /// change or statuses get loaded is left to those spans.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.StartDate.Load = true;
            this.WarningInterval.Load = true;
            this.GenerationInterval.Load = true;
            this.EndAfterOcc.Load = true;
            this.EndDate.Load = true;
            this.OccurrenceCount.Load = true;
            this.ScheduleData1.Load = true;
            this.ScheduleData2.Load = true;
            this.ScheduleData3.Load = true;
            this.ScheduleCompleted.Load = true;
            this.LastOccurrenceDate.Load = true;
            this.ScheduleType.Load = true;
            this.RecurrenceType.Load = true;
			this.BaseChange.Load = true;
			this.StartStatus.Load = true;
			this.CloseStatus.Load = true;
        }
       }
}
