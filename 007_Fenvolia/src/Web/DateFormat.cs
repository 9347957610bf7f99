using System;

namespace Fenvolia.Web
{
	/// <summary>
	/// The ways an IDateFormatter can present a date.
	/// </summary>
	public enum DateFormat
	{
		DateAndTime,
		ShortDate,
		LongDate,
		ShortTime,
		LongTime,
		FenvoliaDateAndTime,
		Fenvolia24HourDateAndTime,
		FenvoliaMonthAndYear
	}
}
