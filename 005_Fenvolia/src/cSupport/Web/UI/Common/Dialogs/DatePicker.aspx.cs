/*
 * Runs a calendar dialog that positions itself from query-string values and hands the picked date
 * back to client script. Page_Load runs on every request and sets the two limit flags that
 * DayRender and VisibleMonthChanged read later in the same request. Only on the first request does
 * it fill the hidden target field and choose the month shown. Picking a day raises
 * SelectionChanged, which registers a startup script carrying the date.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public class DatePicker : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region Fields

        #region Controls

        protected System.Web.UI.WebControls.Calendar datePicker;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTargetField;

        #endregion

        /// <summary>
        /// Both limit flags start false on each request. Page_Load rebuilds them from the query
        /// string because nothing keeps them between posts.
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


            // Only a case-insensitive "true" enables a limit; a missing or other value leaves it
            // false. These reads sit outside the IsPostBack check because the render and
            // month-change handlers also need them on postbacks.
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
                    datePicker.VisibleDate = DateTime.Now;
                }
                else
                {
                    DateTime date;
                    // A string DateTime.Parse rejects becomes DateTime.MinValue, which the next
                    // check treats as no date, so the calendar gets no selection from it.
                    try
                    {
                        date = DateTime.Parse(dtValue);
                    }
                    catch (Exception)
                    {
                        date = DateTime.MinValue;
                    }
                    if (date != DateTime.MinValue)
                    {
                        datePicker.SelectedDate = date;
                        datePicker.VisibleDate = date;
                    }
                }

                // In future-only mode, opening on the current month blanks the previous-month link
                // text so the user cannot step back to months DayRender fully disables. Past-only
                // mode does the same to the next-month link below.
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
        /// Compares each day's midnight date with today. Future-only blocks any day on or before
        /// today, and past-only blocks any day on or after tomorrow. With today the 10th,
        /// future-only allows the 11th onward and past-only allows the 10th and earlier; with both
        /// flags on, no day is selectable.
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
        /// Redecides the arrows for the month being moved to: an arrow is blank while that month
        /// matches today's month and year, and is restored to "&lt;" or "&gt;" otherwise.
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
        /// The fixed key registers the script once per response. It passes SelectedDate to the
        /// client function returnDate in the server culture's short date form.
        /// </summary>
        private void DatePicker_SelectionChanged(object sender, System.EventArgs e)
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "selectedDateJS",
            string.Format("<script language=\"JavaScript\">returnDate('{0}');</script>", datePicker.SelectedDate.ToShortDateString()));
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Handlers are wired before base.OnInit so Load and the calendar events are attached
        /// before the page raises them.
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
            this.datePicker.SelectionChanged += new System.EventHandler(this.DatePicker_SelectionChanged);

        }
        #endregion

        #endregion
    }
}
