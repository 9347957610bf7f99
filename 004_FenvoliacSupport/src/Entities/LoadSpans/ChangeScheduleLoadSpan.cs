/*
 * Load span for change schedules that adds six display properties on top of the generated schedule
 * flags, and keeps them in step with the properties they are derived from for auditing. Each
 * display property is created on first read and bound to this span.
 * UpdateCustomDisplayPropertiesForAudit reads the current states of the source properties and
 * marks the matching display property Dirty. Merging, load-all and dirty checks are passed to the
 * generated base unchanged, and that base knows nothing of the display properties.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeScheduleLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeScheduleLoadSpanBase
    {
        public ChangeScheduleLoadSpan() :
                     		base(false, null)
        {
        }
        public ChangeScheduleLoadSpan(bool loadAllProperties) :
            this(loadAllProperties, null)
        {
        }

        internal ChangeScheduleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        internal ChangeScheduleLoadSpan(ChangeScheduleLoadSpan loadSpan) : base(loadSpan)
        {
        }
        /// <summary>
        /// Display properties exist only in this class, so the base copy constructor, Merge,
        /// LoadAllProperties and IsBaseDirty never touch them; each stays null until its accessor
        /// is first read.
        /// </summary>
        private LoadSpanProperty recurrencePatternDisplay;
        private LoadSpanProperty endAfterOccDisplay;
        private LoadSpanProperty endByDateDisplay;
        private LoadSpanProperty closedStatusDisplay;
        private LoadSpanProperty generationIntervalDisplay;
        private LoadSpanProperty warningIntervalDisplay;

        /// <summary>
        /// Derived from RecurrenceType and the three ScheduleData properties; its state is raised
        /// by UpdateRecurrencePatternDisplayForAudit.
        /// </summary>
        public LoadSpanProperty RecurrencePatternDisplay
        {
            get
            {
                if(this.recurrencePatternDisplay == null)
                {
                    this.recurrencePatternDisplay = new LoadSpanProperty(this);
                }

                return this.recurrencePatternDisplay;
            }
        }

        public LoadSpanProperty EndAfterOccDisplay
        {
            get
            {
                if(this.endAfterOccDisplay == null)
                {
                    this.endAfterOccDisplay = new LoadSpanProperty(this);
                }

                return this.endAfterOccDisplay;
            }
        }

        public LoadSpanProperty EndByDateDisplay
        {
            get
            {
                if(this.endByDateDisplay == null)
                {
                    this.endByDateDisplay = new LoadSpanProperty(this);
                }

                return this.endByDateDisplay;
            }
        }

        /// <summary>
        /// Follows CloseStatus, which is a nested ChangeStatusLoadSpan rather than a plain column
        /// flag.
        /// </summary>
        public LoadSpanProperty ClosedStatusDisplay
        {
            get
            {
                if(this.closedStatusDisplay == null)
                {
                    this.closedStatusDisplay = new LoadSpanProperty(this);
                }

                return this.closedStatusDisplay;
            }
        }

        public LoadSpanProperty GenerationIntervalDisplay
        {
            get
            {
                if(this.generationIntervalDisplay == null)
                {
                    this.generationIntervalDisplay = new LoadSpanProperty(this);
                }

                return this.generationIntervalDisplay;
            }
        }

        public LoadSpanProperty WarningIntervalDisplay
        {
            get
            {
                if(this.warningIntervalDisplay == null)
                {
                    this.warningIntervalDisplay = new LoadSpanProperty(this);
                }

                return this.warningIntervalDisplay;
            }
        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }
        /// <summary>
        /// Only the generated base members feed this result, so a display property marked Dirty on
        /// its own still leaves IsDirty false.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty;
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(ChangeScheduleLoadSpan loadSpan)
        {
            base.Merge(loadSpan); 
        }
       
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }

        /// <summary>
        /// Call this after the source properties have their final states, for example after Merge,
        /// because each step reads the states only as they are at that moment. The steps only ever
        /// set Dirty: a display property whose source is not Dirty keeps whatever state it already
        /// had, and nothing here clears it.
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

        /// <summary>
        /// Any one of the four sources is enough. For example, ScheduleData2 Dirty with
        /// RecurrenceType, ScheduleData1 and ScheduleData3 not Dirty still marks the pattern
        /// display Dirty.
        /// </summary>
        private void UpdateRecurrencePatternDisplayForAudit()
        {
            if (this.RecurrenceType.State == LoadSpanState.Dirty ||
                this.ScheduleData1.State == LoadSpanState.Dirty ||
                this.ScheduleData2.State == LoadSpanState.Dirty ||
                this.ScheduleData3.State == LoadSpanState.Dirty)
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
        /// Reading CloseStatus creates that nested span with this span as its owner if it did not
        /// exist yet, so this check can allocate.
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
