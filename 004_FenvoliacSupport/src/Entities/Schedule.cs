/*
 * A schedule entity that exposes its base incident to IScheduleMember callers and adds read-only
 * text properties marked Auditable, each with a label and an ordering number. Every text is
 * computed on each read from other schedule fields. The recurring-only texts return an empty
 * string for any other schedule type.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class Schedule : ScheduleBase, IScheduleMember
	{
		#region Constructors

		public Schedule()
			: base(0)
		{
		}

		/// <summary>
		/// Without an explicit span, a new ScheduleLoadSpan(false) is used. The parameterless form
		/// instead passes 0 to a different base constructor.
		/// </summary>
		public Schedule(int identifier)
			: base(identifier, new ScheduleLoadSpan(false))
		{
		}

		public Schedule(int identifier, ScheduleLoadSpan scheduleLoadSpan)
			: base(identifier, scheduleLoadSpan)
		{
		}

		#endregion Constructors

		#region Implementation of IScheduleMember members

		public EntityBase BaseEntity
		{
			get
			{
				return BaseIncident;
			}
		}

		#endregion Implementation of IScheduleMember members

		#region Properties

		[Auditable("Recurrence Pattern", 002)]
		public string RecurrencePatternDisplay
		{
            get
            {
                if (ScheduleType == ScheduleType.Recurring)
                    return SchedulingService.GetSchedulePattern(this);
                return string.Empty;
            }
		}

		[Auditable("End After", 005)]
		public string EndAfterOccDisplay
		{
            get {
                // For recurring schedules, End After and End By exclude each other. EndAfterOcc 3
                // gives "3 occurrence(s)" here and an empty End By. A value of 0 or less leaves
                // this empty and shows EndDate as a short date in the current culture.
                if (ScheduleType == ScheduleType.Recurring && EndAfterOcc > 0)
                    return string.Format("{0} occurrence(s)", EndAfterOcc.ToString());
                return string.Empty;
            }
		}

		[Auditable("End By", 006)]
		public string EndByDateDisplay
		{
            get {
                if(ScheduleType == ScheduleType.Recurring && EndAfterOcc <= 0)
                    return EndDate.ToShortDateString();
                return string.Empty; 
            }
		}

		[Auditable("Closed Status", 007)]
		public string ClosedStatusDisplay
		{
            get {
                if (ScheduleType == ScheduleType.Recurring)
                    return CloseStatus.Label;
                return string.Empty;
            }
		}

		[Auditable("Generation Time Prior to Status Change", 008)]
		public string GenerationIntervalDisplay
		{
            // Divides by 60.0, so the result can be fractional: 90 shows as "1.5 hour(s)". Unlike
            // the displays above, this one is not limited to recurring schedules.
            get { return string.Format("{0} hour(s)", GenerationInterval/60.0); }
		}

		[Auditable("Warning Prior to Status Change", 009)]
		public string WarningIntervalDisplay
		{
            get { return string.Format("{0} hour(s)", WarningInterval/60.0);}
		}
		#endregion Properties
		#region Base Members

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion Base Members
	}
}
