using System.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Supplies an interface for the properties needed to calcluate business hours.
	/// </summary>
	public interface IBusinessHoursEntity
	{
		/// <summary>
		/// Gets the days that are opened for business.
		/// </summary>
		WeekDays DaysOpen { get; }

		/// <summary>
		/// Gets the dates that are blocked (holidays).
		/// </summary>
		ArrayList BlockedDates {get;}

		/// <summary>
		/// Gets the start time of operation on sunday.
		/// </summary>
		int SundayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on sunday.
		/// </summary>
		int SundayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on monday.
		/// </summary>
		int MondayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on monday.
		/// </summary>
		int MondayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on tuesday.
		/// </summary>
		int TuesdayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on tuesday.
		/// </summary>
		int TuesdayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on wednesday.
		/// </summary>
		int WednesdayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on wednesday.
		/// </summary>
		int WednesdayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on thursday.
		/// </summary>
		int ThursdayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on thursday.
		/// </summary>
		int ThursdayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on friday.
		/// </summary>
		int FridayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on friday.
		/// </summary>
		int FridayEndTime {get;}

		/// <summary>
		/// Gets the start time of operation on saturday.
		/// </summary>
		int SaturdayStartTime {get;}

		/// <summary>
		/// Gets the end time of operation on saturday.
		/// </summary>
		int SaturdayEndTime {get;}
	}
}
