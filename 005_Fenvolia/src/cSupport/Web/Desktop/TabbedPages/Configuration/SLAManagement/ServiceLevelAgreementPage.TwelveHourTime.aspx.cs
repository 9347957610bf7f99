/*
 * Converts a 24-hour time given as a digit string without a colon, such as "1345", into a
 * zero-padded "hh:mm AM/PM" string, or an empty string when the input does not parse as an
 * integer.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.SqlClient;
using System.Net.Mail;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.Desktop.UserControls;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using Telerik.Web.UI;
using System.ServiceModel;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
    public partial class ServiceLevelAgreementPage : LicensedPageBase
    {
        private string Get12HourTimeFrom24HourTime(string time)
        {
            int iTime = 0;
            int iHoursPart = 0;
            int iMinutesPart = 0;

            // Capacity 8 fits the "hh:mm AM" shape built below.
            StringBuilder sb12Time = new StringBuilder(8);

            string ampm = "";

            //try to parse 24 time to int, otherwise, return an empty string
            try
            {
                // Int32.Parse throws on null, empty or non-numeric text, and the catch turns each
                // of those into an empty result.
                iTime = Int32.Parse(time);
            }
            catch
            {
                return "";
            }

            //get hours into 12 hour chunks
            iHoursPart = iTime / 100;
            //the left over should be minutes
            iMinutesPart = iTime % 100;

            // The hundreds give the hour and the remainder the minutes. For example, 1345 splits
            // into 13 and 45 and becomes 1 PM, noon stays 12 PM, and hour 0 becomes 12 AM, so
            // "0005" yields "12:05 AM".
            if (iHoursPart > 12)
            {
                iHoursPart = iHoursPart - 12;
                ampm = "PM";
            }
            else if (iHoursPart == 12)
            {
                ampm = "PM";
            }
            else if (iHoursPart == 0)
            {
                iHoursPart = iHoursPart + 12;
                ampm = "AM";
            }
            else
            {
                ampm = "AM";
            }

            //set hours    
            if (iHoursPart < 10)
            {
                // Pads single-digit hours, so "930" gives "09:30 AM" rather than "9:30 AM".
                sb12Time.Append("0");
            }
            sb12Time.Append(iHoursPart.ToString());
            sb12Time.Append(":");

            //set minutes
            if (iMinutesPart < 10)
            {
                sb12Time.Append("0");
            }
            sb12Time.Append(iMinutesPart.ToString());
            sb12Time.Append(" ");
            sb12Time.Append(ampm);

            return sb12Time.ToString();
        }
    }
}
