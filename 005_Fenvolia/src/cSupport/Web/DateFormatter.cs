/*
 * Formats dates for display after converting them to the current rep's time zone. Both static
 * FormatDate overloads go through the two-argument one. It first converts the value with
 * WorldTimeZone.Convert and CurrentRepProxyService.TimeZone, then picks the output format from the
 * DateFormat value. The instance methods implement IDateFormatter by delegating to the statics, so
 * every caller gets the same output.
 */
namespace Fenvolia.cSupport.Web
{
    using System;
    using System.Globalization;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.Globalization;
    using Fenvolia.Web;

    public class DateFormatter : Fenvolia.Web.IDateFormatter
    {
        public static string FormatDate(DateTime dateTime)
        {
            // DateAndTime has no case of its own, so this overload always takes the default branch
            // of the switch.
            return DateFormatter.FormatDate(dateTime, DateFormat.DateAndTime);
        }

        public static string FormatDate(DateTime dateTime, DateFormat dateFormat)
        {
            string formattedDate = string.Empty;
            
            // Every branch, the default included, formats the converted value and never the raw
            // input.
            DateTime convertedDate = WorldTimeZone.Convert(CurrentRepProxyService.TimeZone, dateTime);

            switch (dateFormat)
            {
                case DateFormat.ShortDate:
                    formattedDate = convertedDate.ToShortDateString();
                    break;
                case DateFormat.LongDate:
                    formattedDate = convertedDate.ToLongDateString();
                    break;
                case DateFormat.ShortTime:
                    formattedDate = convertedDate.ToShortTimeString();
                    break;
                case DateFormat.LongTime:
                    formattedDate = convertedDate.ToLongTimeString();
                    break;
                case DateFormat.FenvoliaDateAndTime:
                    // Two-digit day, abbreviated month name and four-digit year, followed by the
                    // culture's long time pattern.
                    formattedDate = string.Format(@"{0} {1}", convertedDate.ToString("dd-MMM-yyyy"), convertedDate.ToLongTimeString());
                    break;
                case DateFormat.Fenvolia24HourDateAndTime:
                    // H is a 24-hour hour without a leading zero, so evening times show as 21:30
                    // and morning times as 9:30.
                    formattedDate = convertedDate.ToString("dd-MMM-yyyy H:mm");
                    break;
                case DateFormat.FenvoliaMonthAndYear:
                    formattedDate = convertedDate.ToString("MMM-yyyy");
                    break;
                default:
                    // Any value without a case uses the current culture's general date and time
                    // pattern.
                    formattedDate = convertedDate.ToString(CultureInfo.CurrentCulture);
                    break;
            }
            
            return formattedDate;
        }

        #region IDateFormatter Members

        public string Format(DateTime date, Fenvolia.Web.DateFormat dateFormat)
        {           
            return DateFormatter.FormatDate(date, dateFormat);
        }

        /// <summary>
        /// Explicit implementation, so the one-argument Format is reachable only through an
        /// IDateFormatter reference.
        /// </summary>
        string Fenvolia.Web.IDateFormatter.Format(DateTime date)
        {
            return DateFormatter.FormatDate(date);
        }

        #endregion
    }
}
