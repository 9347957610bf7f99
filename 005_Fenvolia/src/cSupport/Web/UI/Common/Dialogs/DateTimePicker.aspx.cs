/*
 * Runs a date-and-time dialog made of a calendar plus hour, minute and day-part text boxes, all
 * seeded from query-string values. Page_Load sets the two range flags on every request, and
 * DayRender and VisibleMonthChanged read them later in the same request. It seeds the controls
 * only on the first request. The submit button registers a startup script that passes the
 * calendar's selected date back to client script.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public class DateTimePicker : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region Fields

        #region Controls

        protected System.Web.UI.WebControls.Calendar datePicker;
        protected System.Web.UI.HtmlControls.HtmlInputText txtStartTimeHr;
        protected System.Web.UI.HtmlControls.HtmlInputText txtStartTimeMn;
        protected System.Web.UI.HtmlControls.HtmlInputText txtStartTimeDayPart;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTargetField;
        protected System.Web.UI.WebControls.Button btnSubmit;

        #endregion

        /// <summary>
        /// Both flags start false per request and are rebuilt from the query string in Page_Load,
        /// since nothing carries them across posts.
        /// </summary>
        private bool m_enableFutureDatesOnly;
        private bool m_enablePastDatesOnly;

        #endregion

        #region Methods

        private void Page_Load(object sender, System.EventArgs e)
        {
            string dtValue = Request.QueryString["SelectedDate"];

            string futureArg = Request.QueryString["EnableFutureDatesOnly"];
            string pastArg = Request.QueryString["EnablePastDatesOnly"];

            // Only a case-insensitive "true" enables a limit. The reads stay outside the
            // IsPostBack check because the postback handlers for rendering and month changes need
            // the flags too.
            if (futureArg != null)
            {
                m_enableFutureDatesOnly = (futureArg.ToLower() == "true");
            }

            if (pastArg != null)
            {
                m_enablePastDatesOnly = (pastArg.ToLower() == "true");
            }
            if (!this.Page.IsPostBack)
            {
                txtTargetField.Value = Request.QueryString["TargetField"];
                if (dtValue == null)
                {
                    // With no SelectedDate the calendar both shows and selects the current moment,
                    // and the time boxes take its values.
                    DateTime now = DateTime.Now;
                    datePicker.VisibleDate = now;
                    datePicker.SelectedDate = now;
                    // These are 12-hour formats: 14:05 gives "02" and "05", and "PM" in an English
                    // culture.
                    txtStartTimeHr.Value = now.ToString("hh");
                    txtStartTimeMn.Value = now.ToString("mm");
                    txtStartTimeDayPart.Value = now.ToString("tt");
                }
                else
                {
                    DateTime date;
                    // Parsing and formatting share one try, so a string DateTime.Parse rejects
                    // skips both. The MinValue marker then leaves the calendar unchanged by this
                    // code.
                    try
                    {
                        date = DateTime.Parse(dtValue);
                        txtStartTimeHr.Value = date.ToString("hh");
                        txtStartTimeMn.Value = date.ToString("mm");
                        txtStartTimeDayPart.Value = date.ToString("tt");
                    }
                    catch (Exception)
                    {
                        date = DateTime.MinValue;
                    }
                    if (date != DateTime.MinValue)
                    {
                        datePicker.SelectedDate = date;
                        datePicker.VisibleDate = date;
                        txtStartTimeHr.Value = date.ToString("hh");
                        txtStartTimeMn.Value = date.ToString("mm");
                        txtStartTimeDayPart.Value = date.ToString("tt");
                    }
                }

                // Future-only mode blanks the previous-month link text when the calendar opens on
                // the current month, so the user cannot step back to months whose days are all
                // disabled. Past-only mode treats the next-month link the same way.
                if (m_enableFutureDatesOnly)
                {
                    DateTime visibleDate = datePicker.VisibleDate;
                    if (visibleDate.Month == DateTime.Now.Month)
                    {
                        datePicker.PrevMonthText = "";
                    }
                    else
                    {
                        datePicker.PrevMonthText = "<";
                    }
                }

                if (m_enablePastDatesOnly)
                {
                    DateTime visibleDate = datePicker.VisibleDate;
                    if (visibleDate.Month == DateTime.Now.Month)
                    {
                        datePicker.NextMonthText = "";

                    }
                    else
                    {
                        datePicker.NextMonthText = ">";
                    }


                }

            }
        }

        /// <summary>
        /// Each day's midnight date is compared with today. Future-only blocks days on or before
        /// today, and past-only blocks days from tomorrow on. With today the 10th, future-only
        /// leaves the 11th onward and past-only leaves the 10th and earlier; with both flags on,
        /// nothing is selectable.
        /// </summary>
        private void DatePicker_DayRender(object sender, System.Web.UI.WebControls.DayRenderEventArgs e)
        {
            DateTime date = e.Day.Date;
            if (m_enableFutureDatesOnly)
            {
                DateTime now = DateTime.Now;

                if (date.CompareTo(now.Date) <= 0)
                {
                    e.Cell.Enabled = false;
                    e.Day.IsSelectable = false;
                }
            }
            if (m_enablePastDatesOnly)
            {
                DateTime now = DateTime.Now;

                if (date.CompareTo(now.Date.AddDays(1)) >= 0)
                {
                    e.Cell.Enabled = false;
                    e.Day.IsSelectable = false;
                }

            }
        }

        /// <summary>
        /// On navigation, an arrow is blank only while the new month matches today's month and
        /// year; otherwise "&lt;" or "&gt;" returns.
        /// </summary>
        private void DatePicker_VisibleMonthChanged(object sender, System.Web.UI.WebControls.MonthChangedEventArgs e)
        {
            if (m_enableFutureDatesOnly)
            {
                DateTime visibleDate = e.NewDate;
                if (visibleDate.Month == DateTime.Now.Month && visibleDate.Year == DateTime.Now.Year)
                {
                    datePicker.PrevMonthText = "";

                }
                else
                {
                    datePicker.PrevMonthText = "<";
                }
            }
            if (m_enablePastDatesOnly)
            {
                DateTime visibleDate = e.NewDate;
                if (visibleDate.Month == DateTime.Now.Month && visibleDate.Year == DateTime.Now.Year)
                {
                    datePicker.NextMonthText = "";

                }
                else
                {
                    datePicker.NextMonthText = ">";
                }
            }
        }
        /// <summary>
        /// Runs after Page_Load on the submit postback. The fixed key registers the script once per
        /// response, and the script passes SelectedDate in the server culture's short date form to
        /// the client function returnDate.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "selectedDateJS",
            string.Format("<script type=\"text/javascript\" language=\"JavaScript\">returnDate('{0}');</script>", datePicker.SelectedDate.ToShortDateString()));
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Handlers are wired before base.OnInit so Load and the control events are attached before
        /// the page raises them.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
            this.datePicker.DayRender += new System.Web.UI.WebControls.DayRenderEventHandler(this.DatePicker_DayRender);
            this.datePicker.VisibleMonthChanged += new System.Web.UI.WebControls.MonthChangedEventHandler(this.DatePicker_VisibleMonthChanged);
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
        }
        #endregion

        #endregion
    }
}
