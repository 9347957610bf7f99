/*
 * Shows a service level agreement's weekly hours of operation as a table with one row per day.
 * Page_Load takes the agreement ID and display name from the query string and loads only the daily
 * start and end times, the days-open mask and the name. When the loaded record has a positive
 * identifier, PopulateHoursOfOperation adds rows from Sunday to Saturday. Each row comes from
 * CreateHoursOfOperationRow, which alternates cell shading through the shared colorDayRow field
 * and formats times with Get12HourTimeFrom24HourTime.
 */
using System;
using System.Text;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    public class HoursOfOperation : LicensedPageBase
    {
        /// <summary>
        /// Shading state shared across row creation: false means the next row is unshaded, and each
        /// call to CreateHoursOfOperationRow flips it.
        /// </summary>
        protected bool colorDayRow;
        protected HtmlForm form1;
        protected ScriptManager uxScriptManager;
        protected Label slaName;
        protected Table hoursOfOpTable;

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Resetting here makes Sunday unshaded, Monday shaded, and so on on every request.
            colorDayRow = false;
            ServiceLevelAgreementLoadSpan loadSpan = new ServiceLevelAgreementLoadSpan(false);
            loadSpan.SundayEndTime.Load = true;
            loadSpan.SundayStartTime.Load = true;
            loadSpan.SaturdayEndTime.Load = true;
            loadSpan.SaturdayStartTime.Load = true;
            loadSpan.MondayEndTime.Load = true;
            loadSpan.MondayStartTime.Load = true;
            loadSpan.TuesdayEndTime.Load = true;
            loadSpan.TuesdayStartTime.Load = true;
            loadSpan.WednesdayEndTime.Load = true;
            loadSpan.WednesdayStartTime.Load = true;
            loadSpan.ThursdayEndTime.Load = true;
            loadSpan.ThursdayStartTime.Load = true;
            loadSpan.FridayEndTime.Load = true;
            loadSpan.FridayStartTime.Load = true;
            loadSpan.DaysOpen.Load = true;
            loadSpan.Name.Load = true;
            // The heading comes from the query string, not from the loaded Name, and is
            // HTML-encoded before display.
            slaName.Text = Server.HtmlEncode(Request.QueryString["Name"]);
            // Int32.Parse throws if ID is absent or not an integer.
            ServiceLevelAgreement sla = ServiceLevelAgreementService.Get(Int32.Parse(Request.QueryString["ID"]), loadSpan);
            // With a non-positive identifier no rows are added and the table stays empty.
            if (sla.Identifier > 0)
                PopulateHoursOfOperation(sla);
        }
        #endregion

        #region Methods
        public void PopulateHoursOfOperation(ServiceLevelAgreement sla)
        {
            // DaysOpen is read as a bit mask with Sunday as 1 up to Saturday as 64; for example 62
            // (2+4+8+16+32) marks Monday through Friday open.
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Sunday", sla.SundayStartTime, sla.SundayEndTime, (sla.DaysOpen & 1) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Monday", sla.MondayStartTime, sla.MondayEndTime, (sla.DaysOpen & 2) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Tuesday", sla.TuesdayStartTime, sla.TuesdayEndTime, (sla.DaysOpen & 4) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Wednesday", sla.WednesdayStartTime, sla.WednesdayEndTime, (sla.DaysOpen & 8) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Thursday", sla.ThursdayStartTime, sla.ThursdayEndTime, (sla.DaysOpen & 16) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Friday", sla.FridayStartTime, sla.FridayEndTime, (sla.DaysOpen & 32) > 0));
            hoursOfOpTable.Rows.Add(CreateHoursOfOperationRow("Saturday", sla.SaturdayStartTime, sla.SaturdayEndTime, (sla.DaysOpen & 64) > 0));
        }

        /// <summary>
        /// Start and end cells stay empty when the day is closed or the time is not positive.
        /// </summary>
        public TableRow CreateHoursOfOperationRow(string day, int start, int end, bool open)
        {
            TableRow row = new TableRow();
            TableCell dayCell = new TableCell();
            TableCell startCell = new TableCell();
            TableCell endCell = new TableCell();

            row.Style.Add(HtmlTextWriterStyle.BorderColor, "#transparent");

            if(colorDayRow) {
                dayCell.BackColor = Color.FromArgb(245,245,245);
                startCell.BackColor = Color.FromArgb(245, 245, 245);
                endCell.BackColor = Color.FromArgb(245, 245, 245);
            }
            colorDayRow = !colorDayRow;


            dayCell.Text = day;
            if(open) {
                // A start or end of 0 (midnight in HHMM form) is left blank, because only positive
                // values are formatted.
                if (start > 0)
                    startCell.Text = Get12HourTimeFrom24HourTime(start.ToString());
                if (end > 0)
                    endCell.Text = Get12HourTimeFrom24HourTime(end.ToString());
            }

            row.Cells.Add(dayCell);
            row.Cells.Add(startCell);
            row.Cells.Add(endCell);

            return row;
        }

        /// <summary>
        /// Converts an HHMM integer string to 12-hour text: "1730" gives hour 17 and minute 30, so
        /// "05:30 PM"; "930" gives "09:30 AM". Text that does not parse returns an empty string.
        /// </summary>
        private string Get12HourTimeFrom24HourTime(String time) {
            int timeInt = 0, hour = 0, minute = 0;
            StringBuilder returnStr = new StringBuilder(8);
            string ampm = "";

            try {
                timeInt = Int32.Parse(time);
            } catch {
                return "";
            }

            hour = timeInt / 100;
            minute = timeInt % 100;

            // Hour 12 stays "12 PM", and hour 0 becomes "12 AM"; hours 13 to 23 drop by 12.
            if (hour > 12) {
                hour -= 12;
                ampm = "PM";
            } else if (hour == 12) {
                ampm = "PM";
            } else if (hour == 0) {
                hour += 12;
                ampm = "AM";
            } else {
                ampm = "AM";
            }

            // Hours and minutes are each padded to two digits, so 7 and 5 become "07:05".
            if (hour < 10)
                returnStr.Append("0");
            returnStr.Append(hour.ToString());
            returnStr.Append(":");

            if (minute < 10)
                returnStr.Append("0");
            returnStr.Append(minute.ToString());
            returnStr.Append(" ");
            returnStr.Append(ampm);

            return returnStr.ToString();
        }
        #endregion
    }
}
