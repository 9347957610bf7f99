using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents a ChangeSchedule entity.
    /// </summary>
    public class ChangeSchedule
        : Generated.ChangeScheduleBase, IScheduleMember
    {
        #region Constructors

        /// <summary>
        /// Passes 0 to the base, which supplies its own span.
        /// </summary>
        public ChangeSchedule() : 
            base(0) { }

        public ChangeSchedule(int identifier) 
            : base(identifier, new ChangeScheduleLoadSpan(false)) { }

        public ChangeSchedule(int identifier, ChangeScheduleLoadSpan changeScheduleLoadSpan) 
            : base(identifier, changeScheduleLoadSpan) { }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the change schedule base change.
        /// </summary>
        /// <value>The base entity.</value>
        public EntityBase BaseEntity
        {
            // Reading this can trigger a lazy load and never yields null.
            get { return base.BaseChange; }
        }

        /// <summary>
        /// Gets the schedule recurrence pattern display
        /// </summary>
        /// <value>The recurrence pattern display.</value>
        [Auditable("Recurrence Pattern", 2)]
        public string RecurrencePatternDisplay
        {
            get
            {
                // Non-recurring schedules show an empty pattern.
                if (ScheduleType == ScheduleType.Recurring)
                    return SchedulingService.GetSchedulePattern(this);

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the schedule End After Occurrence Display
        /// </summary>
        /// <value>The end after occ display.</value>
        [Auditable("End After", 5)]
        public string EndAfterOccDisplay
        {
            get
            {
                // The test reads the property, so it triggers a lazy load when needed. Exactly
                // one of End After and End By is filled for a recurring schedule.
                if (ScheduleType == ScheduleType.Recurring && EndAfterOcc > 0)
                    return string.Format("{0} occurrence(s)", EndAfterOcc.ToString());

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the schedule End By Date Display
        /// </summary>
        /// <value>The end by date display.</value>
        [Auditable("End By", 6)]
        public string EndByDateDisplay
        {
            get
            {
                // Mirror of the End After test on the same property.
                if (ScheduleType == ScheduleType.Recurring && EndAfterOcc <= 0)
                    return EndDate.ToShortDateString();

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the schedule closed status display string.
        /// </summary>
        /// <value>The closed status display.</value>
        [Auditable("Closed Status", 7)]
        public string ClosedStatusDisplay
        {
            get
            {
                if (ScheduleType == ScheduleType.Recurring)
                    return CloseStatus.Label;

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the schedule generation interval display string.
        /// </summary>
        [Auditable("Generation Time Prior to Status Change", 8)]
        public string GenerationIntervalDisplay
        {
            // The 60.0 forces floating division, so 90 gives "1.5 hour(s)" rather than 1. The
            // number is formatted with the current culture.
            get { return string.Format(@"{0} hour(s)", GenerationInterval / 60.0); }
        }

        /// <summary>
        /// Gets the schedule warning interval display string.
        /// </summary>
        [Auditable("Warning Prior to Status Change", 9)]
        public string WarningIntervalDisplay
        {
            get { return string.Format(@"{0} hour(s)", WarningInterval / 60.0); }
        }
        #endregion Properties

        #region Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        /// <summary>
        /// Every schedule renders as an empty string.
        /// </summary>
        public override string ToString()
        {
            return String.Empty;
        }
        #endregion Methods
    }
}
