/*
 * Runs a dialog that edits an incident's single or recurring schedule and hands the result back to
 * the opening page through client script. Each request rebuilds the working schedule from
 * query-string values in SetSchedule and, for an existing incident, reads the stored schedule for
 * later comparison. On the first request the status lists are bound, LoadValues copies the
 * schedule into the controls, and the pattern and permission rules then hide or disable parts of
 * the form. On OK, FormIsValid reads the controls back into the same schedule and reports problems
 * in a browser alert, and a valid schedule is emitted as arguments to the client function
 * returnSchedule.
 */
#region

using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;
using mivaTix.Framework.Web;

#endregion

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    public partial class ScheduleIncident : LicensedPageBase
    {
        /// <summary>
        /// Working schedule shared by all handlers. SetSchedule fills it from the query string on
        /// every request, and FormIsValid overwrites it from the form controls before it is sent
        /// back.
        /// </summary>
        Schedule schedule = new Schedule();
        /// <summary>
        /// Stored schedule of the incident, read only by ScheduleChanged. When IncidentId is not
        /// above zero it stays a freshly constructed Schedule.
        /// </summary>
        Schedule previousSchedule = new Schedule();

        /// <summary>
        /// Order matters here. SetSchedule and LoadPreviousSchedule run before the first-load block
        /// because LoadValues and the permission check read the working schedule. DisableUI relies
        /// on the panel visibility that LoadValues and the pattern handler set just before it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetSchedule();
            // The IncidentId query value is parsed on every request. A value above zero marks an
            // incident that already exists, so its saved schedule is loaded.
            if (int.Parse(Request.QueryString["IncidentId"]) > 0)
                LoadPreviousSchedule(int.Parse(Request.QueryString["IncidentId"]));
            if (!Page.IsPostBack)
            {
                // One load span serves both status lists, with only label and type loaded.
                // Open-type statuses fill the start list and closed-type statuses fill the close
                // list.
                IncidentStatusLoadSpan labelOnlyLoadSpan = new IncidentStatusLoadSpan(false);
                labelOnlyLoadSpan.Label.Load = true;
                labelOnlyLoadSpan.Type.Load = true;

                uxDropDownList_Status.DataSource = IncidentStatusCollectionService.Get(labelOnlyLoadSpan, IncidentStatusTypes.Open, false, true);
                uxDropDownList_Status.DataBind();

                uxDropDownList_ScheduledCloseStatus.DataSource = IncidentStatusCollectionService.Get(labelOnlyLoadSpan, IncidentStatusTypes.Closed, false, true);
                uxDropDownList_ScheduledCloseStatus.DataBind();

                // ScheduleType.Null means SetSchedule found no ScheduleType in the query string,
                // so the controls keep their markup defaults.
                if (schedule.ScheduleType != ScheduleType.Null)
                    LoadValues();

                // Called directly so the daily, weekly, monthly or yearly panel matches whatever
                // pattern LoadValues selected, or the default selection. This has to happen before
                // DisableUI inspects panel visibility.
                uxRadioButtonList_Pattern_SelectedIndexChanged(sender, e);

                // When IsTemplate is present, a non-template existing incident gets a read-only
                // form. Any existing incident, template or not, can no longer switch between
                // single and recurring.
                if (!string.IsNullOrEmpty(Request.QueryString["IsTemplate"]))
                {
                    if (!Boolean.Parse(Request.QueryString["IsTemplate"]) && int.Parse(Request.QueryString["IncidentId"]) > 0)
                    {
                        DisableUI();
                    }

                    if (int.Parse(Request.QueryString["IncidentId"]) > 0)
                    {
                        uxRadioButtonList_Occurrence.Enabled = false;
                    }
                }

                // A rep without the recurring-schedule role never sees the single/recurring
                // choice. If the incoming schedule is already recurring, the whole form becomes
                // read-only for that rep.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Schedule_Recurring))
                {
                    uxRadioButtonList_Occurrence.Visible = false;
                    if (schedule.ScheduleType == ScheduleType.Recurring)
                        DisableUI();
                }
            }

            // Set on every request, postbacks included, so past dates cannot be picked. The end-by
            // minimum follows the chosen start date, falling back to today when no start is
            // picked; a start on the 10th blocks any end before the 10th.
            uxRadDatePicker_OpenDate.MinDate = DateTime.Today;
            uxRadDatePicker_StartDateRecurring.MinDate = DateTime.Today;
            uxRadDatePicker_EndByDateRecurring.MinDate = uxRadDatePicker_StartDateRecurring.SelectedDate ?? DateTime.Today;
        }

        /// <summary>
        /// Copies the working schedule into the controls. Stored intervals are divided by 60 for
        /// display, so 90 shows as 1.5. The occurrence list is matched by the numeric ScheduleType
        /// value and the status lists by label text. The meaning of ScheduleData1-3 depends on the
        /// recurrence type and sub-option, as decoded in the switch below.
        /// </summary>
        private void LoadValues()
        {
            uxRadioButtonList_Occurrence.ClearSelection();
            uxRadioButtonList_Occurrence.Items.FindByValue(((int)schedule.ScheduleType).ToString()).Selected = true;
            // Panel visibility is set here directly rather than through the occurrence handler,
            // since no change event fires on a first load.
            uxPanel_Recurring.Visible = (schedule.ScheduleType == ScheduleType.Recurring);
            uxPanel_Single.Visible = (schedule.ScheduleType == ScheduleType.Single);
            uxDropDownList_Status.Items.FindByText(schedule.StartStatus.Label).Selected = true;
            double generationTime = schedule.GenerationInterval / 60.0;
            double warningTime = schedule.WarningInterval / 60.0;

            uxDropDownList_ScheduledCloseStatus.Items.FindByText(schedule.CloseStatus.Label).Selected = true;

            foreach (ListItem item in uxRadioButtonList_Pattern.Items)
            {
                if (item.Value == ((int)schedule.RecurrenceType).ToString())
                    item.Selected = true;
                else
                    item.Selected = false;
            }

            if (schedule.ScheduleType == ScheduleType.Recurring)
            {
                uxTextBox_RangeWarning.Text = warningTime.ToString();
                uxTextBox_RangeGenerate.Text = generationTime.ToString();
                uxRadDatePicker_StartDateRecurring.SelectedDate = schedule.StartDate;

                // DateTime.MinValue in EndDate marks the end-after-N-occurrences form of the
                // range, which FormIsValid writes when that option is chosen. Any other date means
                // end by date.
                if (schedule.EndDate != DateTime.MinValue)
                {
                    uxRadDatePicker_EndByDateRecurring.SelectedDate = schedule.EndDate;
                    uxRadioButton_Range_1.Checked = true;
                }
                else
                {
                    uxTextBox_RangeOccurrences.Text = schedule.EndAfterOcc.ToString();
                    uxRadioButton_Range_0.Checked = true;
                }

                switch ((int)schedule.RecurrenceType)
                {
                    case RecurrenceType.Daily:
                        // A positive ScheduleData1 is the every-N-days count, so 3 fills the
                        // textbox with 3. Zero selects the second daily option, which FormIsValid
                        // stores with all three data fields at zero.
                        if (schedule.ScheduleData1 > 0)
                        {
                            uxRadioButton_Daily_0.Checked = true;
                            uxTextBox_Daily.Text = schedule.ScheduleData1.ToString();
                        }
                        else
                        {
                            uxRadioButton_Daily_1.Checked = true;
                        }
                        break;
                    case RecurrenceType.Weekly:
                        // ScheduleData1 is the week count and ScheduleData2 a day-of-week bit set.
                        // Each day's checkbox is ticked when its WeekDays flag is present, so one
                        // value can check several days.
                        uxTextBox_Weekly.Text = schedule.ScheduleData1.ToString();
                        var weeekDays = (WeekDays)schedule.ScheduleData2;
                        if ((WeekDays.Sunday & weeekDays) > 0)
                            uxCheckBox_Sunday.Checked = true;
                        if ((WeekDays.Monday & weeekDays) > 0)
                            uxCheckBox_Monday.Checked = true;
                        if ((WeekDays.Tuesday & weeekDays) > 0)
                            uxCheckBox_Tuesday.Checked = true;
                        if ((WeekDays.Wednesday & weeekDays) > 0)
                            uxCheckBox_Wednesday.Checked = true;
                        if ((WeekDays.Thursday & weeekDays) > 0)
                            uxCheckBox_Thursday.Checked = true;
                        if ((WeekDays.Friday & weeekDays) > 0)
                            uxCheckBox_Friday.Checked = true;
                        if ((WeekDays.Saturday & weeekDays) > 0)
                            uxCheckBox_Saturday.Checked = true;
                        break;
                    case RecurrenceType.Monthly:
                        // ScheduleData3 tells the two monthly forms apart. Zero or less means a
                        // fixed day (ScheduleData1) every ScheduleData2 months. A positive value
                        // is the month count for the form picked by the two drop-downs stored in
                        // ScheduleData1 and ScheduleData2.
                        if (schedule.ScheduleData3 <= 0)
                        {
                            uxRadioButton_Monthly_0.Checked = true;
                            uxTextBox_MonthlyDay.Text = schedule.ScheduleData1.ToString();
                            uxTextBox_MonthlyMonth_0.Text = schedule.ScheduleData2.ToString();
                        }
                        else
                        {
                            // ClearSelection comes first because a single-selection drop-down
                            // cannot hold two selected items once FindByValue marks the stored
                            // one.
                            uxDropDownList_MonthlyWhen.ClearSelection();
                            uxDropDownList_MonthlyDay.ClearSelection();
                            uxRadioButton_Monthly_1.Checked = true;
                            uxDropDownList_MonthlyWhen.Items.FindByValue(schedule.ScheduleData1.ToString()).Selected = true;
                            uxDropDownList_MonthlyDay.Items.FindByValue(schedule.ScheduleData2.ToString()).Selected = true;
                            uxTextBox_MonthlyMonth_1.Text = schedule.ScheduleData3.ToString();
                        }
                        break;
                    case RecurrenceType.Yearly:
                        // Same split as monthly. ScheduleData3 zero or less means the month
                        // drop-down (ScheduleData1) plus a day number (ScheduleData2). A positive
                        // ScheduleData3 holds the month drop-down of the second yearly form, with
                        // ScheduleData1 and ScheduleData2 its other two drop-downs.
                        if (schedule.ScheduleData3 <= 0)
                        {
                            uxDropDownList_YearlyMonthEvery.ClearSelection();
                            uxRadioButton_Yearly_0.Checked = true;
                            uxDropDownList_YearlyMonthEvery.Items.FindByValue(schedule.ScheduleData1.ToString()).Selected = true;
                            uxTextBox_YearlyEveryMonthDay.Text = schedule.ScheduleData2.ToString();
                        }
                        else
                        {
                            uxDropDownList_YearlyWhen.ClearSelection();
                            uxDropDownList_YearlyMonthThe.ClearSelection();
                            uxDropDownList_YearlyDay.ClearSelection();
                            uxRadioButton_Yearly_1.Checked = true;
                            uxDropDownList_YearlyWhen.Items.FindByValue(schedule.ScheduleData1.ToString()).Selected = true;
                            uxDropDownList_YearlyDay.Items.FindByValue(schedule.ScheduleData2.ToString()).Selected = true;
                            uxDropDownList_YearlyMonthThe.Items.FindByValue(schedule.ScheduleData3.ToString()).Selected = true;
                        }
                        break;
                }
            }
            else
            {
                // A single schedule uses only the open date and the two intervals, so the pattern
                // and range controls are left untouched.
                uxRadDatePicker_OpenDate.SelectedDate = schedule.StartDate;
                uxTextBox_SingleWarningInterval.Text = warningTime.ToString();
                uxTextBox_SingleGenerateInterval.Text = generationTime.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the working schedule from query-string values using int.Parse and
        /// DateTime.Parse. When ScheduleType is missing or empty it keeps the default Schedule, so
        /// Page_Load skips LoadValues. Once ScheduleType is present, every other key listed here is
        /// parsed. The two statuses are fetched by identifier with only their labels loaded, which
        /// is all LoadValues needs to match them by text.
        /// </summary>
        private void SetSchedule()
        {
            if (string.IsNullOrEmpty(Request.QueryString["ScheduleType"]))
                return;
            var isLabelOnlyLoadSpan = new IncidentStatusLoadSpan(false);
            isLabelOnlyLoadSpan.Label.Load = true;

            schedule.ScheduleType = (ScheduleType)int.Parse(Request.QueryString["ScheduleType"]);
            schedule.StartDate = DateTime.Parse(Request.QueryString["StartDate"]);
            schedule.WarningInterval = int.Parse(Request.QueryString["WarningInterval"]);
            schedule.GenerationInterval = int.Parse(Request.QueryString["GenerationInterval"]);
            schedule.EndAfterOcc = int.Parse(Request.QueryString["EndAfter"]);
            schedule.EndDate = DateTime.Parse(Request.QueryString["EndDate"]);
            schedule.RecurrenceType = (RecurrenceType)int.Parse(Request.QueryString["RecurrenceType"]);
            schedule.ScheduleData1 = int.Parse(Request.QueryString["ScheduleData1"]);
            schedule.ScheduleData2 = int.Parse(Request.QueryString["ScheduleData2"]);
            schedule.ScheduleData3 = int.Parse(Request.QueryString["ScheduleData3"]);
            schedule.StartStatus = IncidentStatusService.Get(int.Parse(Request.QueryString["StatusIdentifier"]), isLabelOnlyLoadSpan);
            schedule.CloseStatus = IncidentStatusService.Get(int.Parse(Request.QueryString["CloseStatusIdentifier"]), isLabelOnlyLoadSpan);
        }

        private void LoadPreviousSchedule(int incidentID)
        {
            // A full load span is used so that every field ScheduleChanged compares is available.
            previousSchedule = ScheduleService.GetScheduleForIncident(new ScheduleLoadSpan(true), new Incident(incidentID));
        }

        /// <summary>
        /// Makes the dialog read-only by disabling the common panel and either the single panel or
        /// the recurring panels. Of the pattern panels, only the first visible one in the order
        /// daily, monthly, weekly, yearly is disabled. The date pickers are disabled explicitly,
        /// and the button panel is swapped for the close panel. It reads Visible, so it must run
        /// after panel visibility is set.
        /// </summary>
        private void DisableUI()
        {
            uxPanel_Common.Enabled = false;
            if (uxPanel_Single.Visible)
            {
                uxPanel_Single.Enabled = false;
            }
            else
            {
                uxPanel_RecurrencePattern.Enabled = false;
                uxPanel_RangeRecurrence.Enabled = false;
                if (uxPanel_DailyPattern.Visible)
                    uxPanel_DailyPattern.Enabled = false;
                else if (uxPanel_MonthlyPattern.Visible)
                    uxPanel_MonthlyPattern.Enabled = false;
                else if (uxPanel_WeeklyPattern.Visible)
                    uxPanel_WeeklyPattern.Enabled = false;
                else if (uxPanel_YearlyPattern.Visible)
                    uxPanel_YearlyPattern.Enabled = false;
            }
            uxRadDatePicker_EndByDateRecurring.Enabled = false;
            uxRadDatePicker_StartDateRecurring.Enabled = false;
            uxRadDatePicker_OpenDate.Enabled = false;
            uxPanel_Buttons.Visible = false;
            uxPanel_Close.Visible = true;
        }

        /// <summary>
        /// Reads the controls back into the working schedule and collects every problem into one
        /// message instead of stopping at the first. It registers an alert and returns false on any
        /// problem, and returns true when the schedule may be sent. reloadDate records that a date
        /// picker was empty, which suppresses the later past-date message since no date was read.
        /// </summary>
        private bool FormIsValid()
        {
            bool reloadDate = false;
            string error = "";
            int chkVal;
            double parsedTime;
            int parsedCount;
            // The message strings contain a backslash followed by n, so that inside the JavaScript
            // alert literal they render as line breaks.
            if (uxRadioButtonList_Occurrence.SelectedValue == "1") //Single non-recurring Op
            {
                schedule.ScheduleType = ScheduleType.Single;
                // A single schedule has no pattern. RecurrenceType is set to Daily and the three
                // data fields are zeroed below to keep the stored shape consistent.
                schedule.RecurrenceType = RecurrenceType.Daily;

                try
                {
                    // SelectedDate is nullable, so reading Value with no date picked throws. The
                    // catch turns that into an error line and sets reloadDate.
                    schedule.StartDate = uxRadDatePicker_OpenDate.SelectedDate.Value;
                }
                catch
                {
                    reloadDate = true;
                    error += "- A valid open date. It must be on or after today's date.\\n";
                }
                // The warning time is optional; left blank, WarningInterval keeps whatever value
                // the schedule already had. Typed values are multiplied by 60 and rounded, so 0.25
                // becomes 15 and 1.5 becomes 90.
                if (!string.IsNullOrEmpty(uxTextBox_SingleWarningInterval.Text.Trim()))
                {
                    if (double.TryParse(uxTextBox_SingleWarningInterval.Text.Trim(), out parsedTime))
                        schedule.WarningInterval = (int)Math.Round((parsedTime * 60), 0);
                    else
                        error += "- A warning time. It must be less than the generation time.\\n";
                }
                // The generation time is required and must not be negative. The warning check
                // below compares the converted numbers, so warning 2 (120) against generation 1.5
                // (90) fails.
                if (!string.IsNullOrEmpty(uxTextBox_SingleGenerateInterval.Text.Trim()) && double.TryParse(uxTextBox_SingleGenerateInterval.Text.Trim(), out parsedTime) && parsedTime >= 0)
                {
                    schedule.GenerationInterval = (int)Math.Round((parsedTime * 60), 0);
                }
                else
                {
                    error += "- A generation time.\\n";
                }
                if (schedule.WarningInterval > schedule.GenerationInterval)
                {
                    error += "- A warning time. It must be less than the generation time.\\n";
                }

                //Reset these otherwise may end up with erroneous formats
                schedule.ScheduleData1 = 0;
                schedule.ScheduleData2 = 0;
                schedule.ScheduleData3 = 0;
            }
            else //Recurring
            {
                schedule.ScheduleType = ScheduleType.Recurring;
                // Same interval rules as the single branch, applied to the range textboxes.
                if (!string.IsNullOrEmpty(uxTextBox_RangeWarning.Text.Trim()))
                {
                    if (double.TryParse(uxTextBox_RangeWarning.Text.Trim(), out parsedTime))
                        schedule.WarningInterval = (int)Math.Round((parsedTime * 60), 0);
                    else
                        error += "- A warning time. It must be less than the generation time.\\n";
                }

                try
                {
                    schedule.StartDate = uxRadDatePicker_StartDateRecurring.SelectedDate.Value;
                }
                catch
                {
                    reloadDate = true;
                    error += "- A valid start date. It must be on or after today's date.\\n";
                }
                if (!string.IsNullOrEmpty(uxTextBox_RangeGenerate.Text.Trim()) && double.TryParse(uxTextBox_RangeGenerate.Text.Trim(), out parsedTime) && parsedTime >= 0)
                {
                    schedule.GenerationInterval = (int)Math.Round((parsedTime * 60), 0);
                }
                else
                {
                    error += "- A generation time.\\n";
                }
                if (schedule.WarningInterval > schedule.GenerationInterval)
                {
                    error += "- A warning time. It must be less than the generation time.\\n";
                }

                // The two range options are stored exclusively. End-after sets EndDate to
                // DateTime.MinValue, which LoadValues reads as this option, while end-by-date sets
                // EndAfterOcc to 0.
                if (uxRadioButton_Range_0.Checked) // End after x occurrences
                {
                    schedule.EndDate = DateTime.MinValue;
                    try
                    {
                        // A non-numeric value throws from int.Parse and lands in the catch. A
                        // value below 1 adds the same message but is still stored on the schedule,
                        // though the error makes FormIsValid return false.
                        if (int.Parse(uxTextBox_RangeOccurrences.Text.Trim()) < 1)
                            error += "- The number of occurrences in the End After field.\\n";
                        schedule.EndAfterOcc = int.Parse(uxTextBox_RangeOccurrences.Text.Trim());
                    }
                    catch
                    {
                        error += "- The number of occurrences in the End After field.\\n";
                    }
                }
                else //Ends on date
                {
                    schedule.EndAfterOcc = 0;
                    try
                    {
                        schedule.EndDate = uxRadDatePicker_EndByDateRecurring.SelectedDate.Value;
                        // Only the date parts are compared, so an end date equal to the start date
                        // passes.
                        if (schedule.EndDate.Date < schedule.StartDate.Date)
                        {
                            error += "- A valid end date. It must be after the start date.\\n";
                        }
                    }
                    catch
                    {
                        error += "- A valid end date. It must be after the start date.\\n";
                    }
                }

                if (uxRadioButtonList_Pattern.SelectedValue == "1") //Daily
                {
                    // The first daily option needs a whole count of at least 1 in ScheduleData1.
                    // The second option stores all zeros, which LoadValues reads back as that
                    // option.
                    if (uxRadioButton_Daily_0.Checked)
                    {
                        if (!string.IsNullOrEmpty(uxTextBox_Daily.Text.Trim()) && int.TryParse(uxTextBox_Daily.Text.Trim(), out parsedCount) && parsedCount >= 1)
                        {
                            schedule.RecurrenceType = RecurrenceType.Daily;
                            schedule.ScheduleData1 = parsedCount;
                            schedule.ScheduleData2 = 0;
                            schedule.ScheduleData3 = 0;
                        }
                        else
                        {
                            error += "- A recurring day count.\\n";
                        }
                    }
                    else
                    {
                        schedule.RecurrenceType = RecurrenceType.Daily;
                        schedule.ScheduleData1 = 0;
                        schedule.ScheduleData2 = 0;
                        schedule.ScheduleData3 = 0;
                    }
                }
                else if (uxRadioButtonList_Pattern.SelectedValue == "2") //Weekly
                {
                    // Days are packed as bits from Sunday 1 through Saturday 64, so Monday and
                    // Friday give 2 + 32 = 34 in ScheduleData2. The week count goes to
                    // ScheduleData1 only when valid. The bit set is stored even when no day is
                    // ticked, alongside the error.
                    chkVal = 0;
                    if (!string.IsNullOrEmpty(uxTextBox_Weekly.Text.Trim()) && int.TryParse(uxTextBox_Weekly.Text.Trim(), out parsedCount) && parsedCount >= 1)
                    {
                        schedule.ScheduleData1 = parsedCount;
                    }
                    else
                    {
                        error += "- A recurring week count.\\n";
                    }
                    if (!uxCheckBox_Sunday.Checked && !uxCheckBox_Monday.Checked && !uxCheckBox_Tuesday.Checked && !uxCheckBox_Wednesday.Checked
                            && !uxCheckBox_Thursday.Checked && !uxCheckBox_Friday.Checked && !uxCheckBox_Saturday.Checked)
                    {
                        error += "- A day (Sun-Sat) for the recurring week count.\\n";
                    }
                    if (uxCheckBox_Sunday.Checked) chkVal += 1;
                    if (uxCheckBox_Monday.Checked) chkVal += 2;
                    if (uxCheckBox_Tuesday.Checked) chkVal += 4;
                    if (uxCheckBox_Wednesday.Checked) chkVal += 8;
                    if (uxCheckBox_Thursday.Checked) chkVal += 16;
                    if (uxCheckBox_Friday.Checked) chkVal += 32;
                    if (uxCheckBox_Saturday.Checked) chkVal += 64;
                    schedule.RecurrenceType = RecurrenceType.Weekly;
                    schedule.ScheduleData2 = chkVal;
                    schedule.ScheduleData3 = 0;
                }
                else if (uxRadioButtonList_Pattern.SelectedValue == "3") //Monthly
                {
                    schedule.RecurrenceType = RecurrenceType.Monthly;
                    // The fixed-day form stores the day of month in ScheduleData1 and the month
                    // count in ScheduleData2, each needing at least 1. ScheduleData3 is forced to
                    // 0 so LoadValues recognises this form. Only the lower bound of 1 is checked
                    // for the day.
                    if (uxRadioButton_Monthly_0.Checked)
                    {
                        if (!string.IsNullOrEmpty(uxTextBox_MonthlyDay.Text.Trim()) && int.TryParse(uxTextBox_MonthlyDay.Text.Trim(), out parsedCount) && parsedCount >= 1)
                        {
                            schedule.ScheduleData1 = parsedCount;
                        }
                        else
                        {
                            error += "- A day (1-31) for the recurring month count.\\n";
                        }
                        if (!string.IsNullOrEmpty(uxTextBox_MonthlyMonth_0.Text.Trim()) && int.TryParse(uxTextBox_MonthlyMonth_0.Text.Trim(), out parsedCount) && parsedCount >= 1)
                        {
                            schedule.ScheduleData2 = parsedCount;
                        }
                        else
                        {
                            error += "- A recurring month count.\\n";
                        }
                        schedule.ScheduleData3 = 0;
                    }
                    else
                    {
                        // In the second form the month count moves to ScheduleData3 and must be at
                        // least 1, which keeps it positive for LoadValues. The two drop-down
                        // values are parsed only when that count is valid.
                        if (!string.IsNullOrEmpty(uxTextBox_MonthlyMonth_1.Text.Trim()) && int.TryParse(uxTextBox_MonthlyMonth_1.Text.Trim(), out parsedCount) && parsedCount >= 1)
                        {
                            schedule.ScheduleData1 = int.Parse(uxDropDownList_MonthlyWhen.SelectedValue);
                            schedule.ScheduleData2 = int.Parse(uxDropDownList_MonthlyDay.SelectedValue);
                            schedule.ScheduleData3 = parsedCount;
                        }
                        else
                        {
                            error += "- A recurring month count.\\n";
                        }
                    }
                }
                else //Yearly
                {
                    schedule.RecurrenceType = RecurrenceType.Yearly;
                    // The every-month form needs a day of at least 1 in ScheduleData2 and stores
                    // ScheduleData3 as 0. The second form takes all three values from drop-downs,
                    // so it has no checks of its own.
                    if (uxRadioButton_Yearly_0.Checked)
                    {
                        if (!string.IsNullOrEmpty(uxTextBox_YearlyEveryMonthDay.Text.Trim()) && int.TryParse(uxTextBox_YearlyEveryMonthDay.Text.Trim(), out parsedCount) && parsedCount >= 1)
                        {
                            schedule.ScheduleData1 = int.Parse(uxDropDownList_YearlyMonthEvery.SelectedValue);
                            schedule.ScheduleData2 = parsedCount;
                            schedule.ScheduleData3 = 0;
                        }
                        else
                        {
                            error += "- A day (1-31) for the specified month in the yearly recurrence pattern.\\n";
                        }
                    }
                    else
                    {
                        schedule.ScheduleData1 = int.Parse(uxDropDownList_YearlyWhen.SelectedValue);
                        schedule.ScheduleData2 = int.Parse(uxDropDownList_YearlyDay.SelectedValue);
                        schedule.ScheduleData3 = int.Parse(uxDropDownList_YearlyMonthThe.SelectedValue);
                    }
                }
            }

            // When other errors exist, a past start date is reported in the same alert. This
            // applies only when the schedule differs from the stored one and a date was actually
            // read, so an unchanged existing schedule whose start has passed is not flagged.
            if (error.Length > 0)
            {
                //Now check to see if dates were the problem and the schedule changed:
                if ((ScheduleChanged() && !reloadDate) && schedule.StartDate.Date < DateTime.Now.Date)
                {
                    if (schedule.ScheduleType == ScheduleType.Single)
                        error += "- A valid open date. It must be on or after today’s date.";
                    else
                        error += "- A valid start date. It must be on or after today’s date.";
                }

                // Both alerts use the key "returnError". Only one of them is registered per
                // request, because each is followed by a return.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "returnError", "alert(\"Enter the following to complete the schedule:\\n" + error + "\")", true);
                return false;
            }

            // With no other errors, a changed schedule starting before today is still rejected.
            // The message names the open date or the start date depending on the schedule type. An
            // unchanged schedule passes even if its start date is in the past.
            if ((ScheduleChanged() && !reloadDate) && schedule.StartDate.Date < DateTime.Now.Date)
            {
                ScriptManager.RegisterClientScriptBlock(
                    Page,
                    GetType(),
                    "returnError",
                    schedule.ScheduleType == ScheduleType.Single
                        ? "alert(\"The open date must be on or after today's date.\")"
                        : "alert(\"The start date must be on or after today's date.\")",
                    true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the working schedule with the stored one field by field. Any difference, or
        /// IsNew on the stored schedule, counts as a change and enables the past-date checks in
        /// FormIsValid.
        /// </summary>
        private bool ScheduleChanged()
        {
            return previousSchedule.IsNew || previousSchedule.ScheduleType != schedule.ScheduleType
                || previousSchedule.StartDate != schedule.StartDate
                || previousSchedule.StartDate != schedule.StartDate
                || previousSchedule.WarningInterval != schedule.WarningInterval
                || previousSchedule.GenerationInterval != schedule.GenerationInterval
                || previousSchedule.EndAfterOcc != schedule.EndAfterOcc
                || previousSchedule.EndDate != schedule.EndDate
                || previousSchedule.RecurrenceType != schedule.RecurrenceType
                || previousSchedule.ScheduleData1 != schedule.ScheduleData1
                || previousSchedule.ScheduleData2 != schedule.ScheduleData2
                || previousSchedule.ScheduleData3 != schedule.ScheduleData3
                || previousSchedule.StartStatus != schedule.StartStatus
                || previousSchedule.CloseStatus != schedule.CloseStatus;
        }

        /// <summary>
        /// Index 0 is the single option and shows the single panel; any other index shows the
        /// recurring panels. FormIsValid identifies the single option by the value "1" rather than
        /// by index.
        /// </summary>
        protected void uxRadioButtonList_Occurrence_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxPanel_Single.Visible = uxRadioButtonList_Occurrence.SelectedIndex == 0;
            uxPanel_Recurring.Visible = uxRadioButtonList_Occurrence.SelectedIndex != 0;
        }

        /// <summary>
        /// Shows the panel of each selected item, taking the items in the order daily, weekly,
        /// monthly, yearly; with no selection all four panels are hidden. FormIsValid matches the
        /// values "1" to "3" for the first three and treats anything else as yearly.
        /// </summary>
        protected void uxRadioButtonList_Pattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            uxPanel_DailyPattern.Visible = uxRadioButtonList_Pattern.Items[0].Selected;
            uxPanel_WeeklyPattern.Visible = uxRadioButtonList_Pattern.Items[1].Selected;
            uxPanel_MonthlyPattern.Visible = uxRadioButtonList_Pattern.Items[2].Selected;
            uxPanel_YearlyPattern.Visible = uxRadioButtonList_Pattern.Items[3].Selected;
        }

        /// <summary>
        /// On a valid form, sends the schedule to the opener by calling the client function
        /// returnSchedule with fifteen single-quoted arguments, in the order appended below.
        /// Nothing is saved on this page.
        /// </summary>
        protected void uxButton_Ok_Click(object sender, EventArgs e)
        {
            if (FormIsValid())
            {
                var returnVals = new StringBuilder();
                // Only labels are loaded for the scheduled status, since its identifier and label
                // are the only parts sent.
                var closeStatusLoadSpan = new IncidentStatusLoadSpan(false);
                closeStatusLoadSpan.Label.Load = true;

                // Takes the first status of type Scheduled, so at least one must exist.
                IncidentStatus inc = IncidentStatusCollectionService.Get(closeStatusLoadSpan, IncidentStatusTypes.Scheduled, false, false)[0];

                // Numbers and dates are written with ToString, dates in the server's current
                // culture. Only the status label is JavaScript-encoded, as it is the one free-text
                // value.
                returnVals.AppendFormat("'{0}', ", ((int)schedule.ScheduleType).ToString());
                returnVals.AppendFormat("'{0}', ", schedule.StartDate.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.WarningInterval.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.GenerationInterval.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.EndAfterOcc.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.EndDate.ToString());
                returnVals.AppendFormat("'{0}', ", ((int)schedule.RecurrenceType).ToString());
                returnVals.AppendFormat("'{0}', ", schedule.OccurrenceCount.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.ScheduleData1.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.ScheduleData2.ToString());
                returnVals.AppendFormat("'{0}', ", schedule.ScheduleData3.ToString());
                // The start and close statuses come from the drop-downs' selected statuses, not
                // from the working schedule, since FormIsValid never reads these lists.
                returnVals.AppendFormat("'{0}', ", uxDropDownList_Status.SelectedIncidentStatus.Identifier.ToString());
                returnVals.AppendFormat("'{0}', ", uxDropDownList_ScheduledCloseStatus.SelectedIncidentStatus.Identifier.ToString());
                returnVals.AppendFormat("'{0}', ", inc.Identifier.ToString());
                returnVals.AppendFormat("'{0}'", HttpUtility.JavaScriptStringEncode(inc.Label));

                ScriptManager.RegisterClientScriptBlock(this, GetType(), "returnVals", "returnSchedule(" + returnVals.ToString() + ");", true);
            }
        }
    }
}
