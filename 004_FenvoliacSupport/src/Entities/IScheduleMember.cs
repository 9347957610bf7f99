using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides access to schedule data.
	/// </summary>
	public interface IScheduleMember
	{
		#region Properties
		/// <summary>
		/// Gets a value indicating the unique identifier of this entity.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets or sets the start date of the bounding schedule.
		/// </summary>
		DateTime StartDate { get; set;}
		/// <summary>
		/// Gets or sets the warning interval of schedules.
		/// </summary>
		int WarningInterval { get; set;}
		/// <summary>
		/// Gets or sets the generation interval of schedules.
		/// </summary>
		int GenerationInterval { get; set;}
		/// <summary>
		/// Gets or sets the number of occurrences until deactivation of the schedules.
		/// </summary>
		int EndAfterOcc { get; set;}
		/// <summary>
		/// Gets or sets end date of the bounding schedule.
		/// </summary>
		DateTime EndDate { get; set;}
		/// <summary>
		/// Gets or sets the current number of occurrences.
		/// </summary>
		int OccurrenceCount { get; set;}
		/// <summary>
		/// Gets or sets data point 1.
		/// </summary>
		int ScheduleData1 { get; set;}
		/// <summary>
		/// Gets or sets data point 2
		/// </summary>
		int ScheduleData2 { get; set;}
		/// <summary>
		/// Gets or sets data point 3
		/// </summary>
		int ScheduleData3 { get; set;}
		/// <summary>
		/// Gets or sets a value indicating whether the schedules are to complete.
		/// </summary>
		bool ScheduleCompleted { get; set;}
		/// <summary>
		/// Gets or sets the date the schedule was last generated.
		/// </summary>
		DateTime LastOccurrenceDate { get; set;}
		/// <summary>
		/// Gets or sets the schedule type indicating when incidents will be generated.
		/// </summary>
		ScheduleType ScheduleType { get; set;}
		/// <summary>
		/// Gets or sets the recurrence type indicating when incidents for the schedule will repeat.
		/// </summary>
		RecurrenceType RecurrenceType { get; set;}
		/// <summary>
		/// Gets the base entity for this schedule.
		/// </summary>
		EntityBase BaseEntity { get;}
		#endregion
	}
}
