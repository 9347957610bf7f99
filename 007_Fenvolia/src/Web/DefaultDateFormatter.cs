/*
 * Implements IDateFormatter by mapping each DateFormat value to a .NET date string, using the
 * current culture for month names and layouts.
 */
using System;

using Fenvolia.Util;
using Fenvolia.Web;

namespace Fenvolia.Web
{
	public class DefaultDateFormatter : IDateFormatter
	{
		/// <summary>
		/// Formats the date as date and time.
		/// </summary>
		public string Format( DateTime date )
		{
			// DateAndTime has no case of its own below, so it takes the default branch.
			return( Format( date, DateFormat.DateAndTime ) );
		}

		/// <summary>
		/// Formats the date based on the DateFormat specified.
		/// </summary>
		public string Format( DateTime dateTime, DateFormat dateFormat )
		{
			string formattedDate;

			switch( dateFormat )
			{
				case DateFormat.ShortDate:
					formattedDate = dateTime.ToShortDateString();
					break;

				case DateFormat.LongDate:
					formattedDate = dateTime.ToLongDateString();
					break;

				case DateFormat.ShortTime:
					formattedDate = dateTime.ToShortTimeString();
					break;

				case DateFormat.LongTime:
					formattedDate = dateTime.ToLongTimeString();
					break;

				case DateFormat.FenvoliaDateAndTime:
					formattedDate = string.Format( "{0} {1}",dateTime.ToString( "dd-MMM-yyyy" ),dateTime.ToLongTimeString() );
					break;

				case DateFormat.Fenvolia24HourDateAndTime:
					// H gives a 24-hour hour without a leading zero, so quarter past five in the
					// afternoon shows as 17:15, and MMM uses the culture's abbreviated month name.
					formattedDate = dateTime.ToString( "dd-MMM-yyyy H:mm" );
					break;

				case DateFormat.FenvoliaMonthAndYear:
					formattedDate = dateTime.ToString( "MMM-yyyy" );
					break;

				default:
					// Any value not listed above prints the culture's general date and time.
					formattedDate = dateTime.ToString( System.Globalization.CultureInfo.CurrentCulture );
					break;
			}

			return ( formattedDate );
		}
	}
}
