/*
 * An ASP.NET user control that edits the date-related values of a QueryFilter. Assigning
 * CurrentFilter runs LoadFiledValues, which hides every input panel, shows the one that matches
 * the filter's runtime type and writes the filter's values into that panel's controls. FillFilter
 * does the reverse: it reads the controls back into a filter passed in by the caller. The private
 * and public properties in between convert each control's state to and from the filter's sentinel
 * values (DateEmptyValue, NumericEmptyValue, YearEmptyValue), so an empty control and an empty
 * filter value stay equivalent across a round trip. NumericFieldsCSSClassForValidation must be set
 * before CurrentFilter, because the class is copied onto the textboxes only while the filter is
 * loaded.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class ViewDateFilter : System.Web.UI.UserControl
    {
        /// <summary>
        /// Holds the last filter assigned through CurrentFilter. Only the getter reads it;
        /// FillFilter works on its own argument instead.
        /// </summary>
        private QueryFilter _currentFilter;
        /// <summary>
        /// The CSS class that LoadFiledValues copies onto every numeric textbox. Changing it later
        /// has no effect until CurrentFilter is assigned again.
        /// </summary>
        private string _numericFieldsCSSClassForValidation;

        /// <summary>
        /// The setter stores the filter and then immediately rebuilds the panels and control values
        /// from it. A null filter fails every type test in LoadFiledValues and then throws
        /// NullReferenceException when FilterCondition is read.
        /// </summary>
        public QueryFilter CurrentFilter
        {
            get { return _currentFilter; }
            set
            {
                _currentFilter = value;
                LoadFiledValues(value);
            }
        }

        /// <summary>
        /// A plain stored value, with no effect of its own. It reaches the textboxes only during
        /// the next CurrentFilter assignment.
        /// </summary>
        public string NumericFieldsCSSClassForValidation
        {
            get { return _numericFieldsCSSClassForValidation; }
            set { _numericFieldsCSSClassForValidation = value; }
        }

        /// <summary>
        /// The getter maps "no date picked" to QueryFilter.DateEmptyValue. The setter skips
        /// DateTime.MinValue, so the picker keeps whatever selection it already had in that case.
        /// </summary>
        private DateTime DateVariationStart
        {
            get { return uxRadDatePickerStart.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadDatePickerStart.SelectedDate.Value; }
            set
            {
                if (value != DateTime.MinValue)
                    uxRadDatePickerStart.SelectedDate = value;
            }
        }

        /// <summary>
        /// Same mapping as the start picker, applied to the end picker of the date-only panel.
        /// </summary>
        private DateTime DateVariationEnd
        {
            get { return uxRadDatePickerEnd.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadDatePickerEnd.SelectedDate.Value; }
            set
            {
                if (value != DateTime.MinValue)
                    uxRadDatePickerEnd.SelectedDate = value;
            }
        }

        /// <summary>
        /// Same mapping as the date-only pickers, applied to the date-and-time start picker.
        /// </summary>
        private DateTime DateTimeVariationStart
        {
            get { return uxRadDateTimePickerStart.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadDateTimePickerStart.SelectedDate.Value; }
            set
            {
                if (value != DateTime.MinValue)
                    uxRadDateTimePickerStart.SelectedDate = value;
            }
        }

        /// <summary>
        /// End picker of the date-and-time panel. Empty maps to DateEmptyValue, and
        /// DateTime.MinValue is not written.
        /// </summary>
        private DateTime DateTimeVariationEnd
        {
            get { return uxRadDateTimePickerEnd.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadDateTimePickerEnd.SelectedDate.Value; }
            set
            {
                if (value != DateTime.MinValue)
                    uxRadDateTimePickerEnd.SelectedDate = value;
            }
        }

        /// <summary>
        /// Blank text reads as QueryFilter.NumericEmptyValue. Any other text goes through
        /// int.Parse, which throws FormatException on non-numeric text and OverflowException beyond
        /// the int range. The setter writes blank text for the sentinel, so an empty filter value
        /// stays empty in the UI.
        /// </summary>
        private int ElapsedDaysVariationStart
        {
            get
            {
                int result = QueryFilter.NumericEmptyValue;
                if (!string.IsNullOrEmpty(uxTextBoxElapsedDaysStart.Text))
                    result = int.Parse(uxTextBoxElapsedDaysStart.Text);
                return result;
            }
            set { uxTextBoxElapsedDaysStart.Text = (value == QueryFilter.NumericEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// End textbox of the elapsed-days panel. Same blank-to-sentinel and int.Parse rules as the
        /// start textbox.
        /// </summary>
        private int ElapsedDaysVariationEnd
        {
            get
            {
                int result = QueryFilter.NumericEmptyValue;
                if (!string.IsNullOrEmpty(uxTextBoxElapsedDaysEnd.Text))
                    result = int.Parse(uxTextBoxElapsedDaysEnd.Text);
                return result;
            }
            set { uxTextBoxElapsedDaysEnd.Text = (value == QueryFilter.NumericEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// The getter parses the dropdown's SelectedValue as an int. The setter selects a value
        /// only when an item with exactly that text exists. For example, if no item has the value
        /// "13", the previous selection stays.
        /// </summary>
        public int MonthVariationStart
        {
            get { return int.Parse(uxPlaceHolderMonthYear_uxDropDownListMonthStart.SelectedValue); }
            set
            {
                if(uxPlaceHolderMonthYear_uxDropDownListMonthStart.Items.FindByValue(value.ToString()) != null)
                    uxPlaceHolderMonthYear_uxDropDownListMonthStart.SelectedValue = value.ToString();
            }
        }

        /// <summary>
        /// End month dropdown. The lookup guard keeps a value with no matching item from being
        /// assigned.
        /// </summary>
        public int MonthVariationEnd
        {
            get { return int.Parse(uxPlaceHolderMonthYear_uxDropDownListMonthEnd.SelectedValue); }
            set
            {
                if (uxPlaceHolderMonthYear_uxDropDownListMonthEnd.Items.FindByValue(value.ToString()) != null)
                    uxPlaceHolderMonthYear_uxDropDownListMonthEnd.SelectedValue = value.ToString();
            }
        }

        /// <summary>
        /// Blank text reads as YearEmptyValue. A parsed year at or below YearEmptyValue is also
        /// returned as YearEmptyValue, so such input is treated as "no year". The setter blanks the
        /// textbox for the sentinel.
        /// </summary>
        private int YearVariationStart
        {
            get
            {
                int result = 0;
                result = string.IsNullOrEmpty(uxPlaceHolderYear_uxTextBoxYearStart.Text)
                             ? QueryFilter.YearEmptyValue
                             : int.Parse(uxPlaceHolderYear_uxTextBoxYearStart.Text);
                return result <= QueryFilter.YearEmptyValue ? QueryFilter.YearEmptyValue : result;
            }
            set { uxPlaceHolderYear_uxTextBoxYearStart.Text = (value == QueryFilter.YearEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// End year textbox of the year-only panel. Same blank and clamp rules as the start
        /// textbox.
        /// </summary>
        private int YearVariationEnd
        {
            get
            {
                int result = 0;
                result = string.IsNullOrEmpty(uxPlaceHolderYear_uxTextBoxYearEnd.Text)
                             ? QueryFilter.YearEmptyValue
                             : int.Parse(uxPlaceHolderYear_uxTextBoxYearEnd.Text);
                return result <= QueryFilter.YearEmptyValue ? QueryFilter.YearEmptyValue : result;
            }
            set { uxPlaceHolderYear_uxTextBoxYearEnd.Text = (value == QueryFilter.YearEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// Start year textbox of the month/year panel, separate from the year-only panel's textbox.
        /// It follows the same blank and clamp rules.
        /// </summary>
        private int MonthYearVariationStart
        {
            get
            {
                int result = 0;
                result = string.IsNullOrEmpty(uxPlaceHolderMonthYear_uxTextBoxYearStart.Text)
                             ? QueryFilter.YearEmptyValue
                             : int.Parse(uxPlaceHolderMonthYear_uxTextBoxYearStart.Text);
                return result <= QueryFilter.YearEmptyValue ? QueryFilter.YearEmptyValue : result;
            }
            set { uxPlaceHolderMonthYear_uxTextBoxYearStart.Text = (value == QueryFilter.YearEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// End year textbox of the month/year panel. Same rules as the other year properties.
        /// </summary>
        private int MonthYearVariationEnd
        {
            get
            {
                int result = 0;
                result = string.IsNullOrEmpty(uxPlaceHolderMonthYear_uxTextBoxYearEnd.Text)
                             ? QueryFilter.YearEmptyValue
                             : int.Parse(uxPlaceHolderMonthYear_uxTextBoxYearEnd.Text);
                return result <= QueryFilter.YearEmptyValue ? QueryFilter.YearEmptyValue : result;
            }
            set { uxPlaceHolderMonthYear_uxTextBoxYearEnd.Text = (value == QueryFilter.YearEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// Unlike the date pickers, this setter skips QueryFilter.DateEmptyValue rather than
        /// DateTime.MinValue. An empty filter value therefore leaves the time picker's current
        /// selection in place.
        /// </summary>
        private DateTime TimeVariationStart
        {
            get { return uxRadTimePickerStart.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadTimePickerStart.SelectedDate.Value; }
            set
            {
                if (value != QueryFilter.DateEmptyValue)
                    uxRadTimePickerStart.SelectedDate = value;
            }
        }

        /// <summary>
        /// End time picker. The getter returns DateEmptyValue when nothing is selected, and the
        /// setter ignores DateEmptyValue.
        /// </summary>
        private DateTime TimeVariationEnd
        {
            get { return uxRadTimePickerEnd.SelectedDate == null ? QueryFilter.DateEmptyValue : uxRadTimePickerEnd.SelectedDate.Value; }
            set
            {
                if (value != QueryFilter.DateEmptyValue)
                    uxRadTimePickerEnd.SelectedDate = value;
            }
        }

        /// <summary>
        /// Stores a duration in whole minutes across an hours textbox and a minutes textbox; blank
        /// text counts as 0. When both parts are 0 the result is NumericEmptyValue, so an entered
        /// 0:00 reads the same as empty. Non-numeric text makes int.Parse throw.
        /// </summary>
        public int ElapsedTimeInMinutesVariationStart
        {
            get
            {
                int hours = string.IsNullOrEmpty(uxTextBoxHoursStart.Text) ? 0 : int.Parse(uxTextBoxHoursStart.Text);
                int minutes = string.IsNullOrEmpty(uxTextBoxMinutesStart.Text) ? 0 : int.Parse(uxTextBoxMinutesStart.Text);
                // Worked example: hours "2" and minutes "15" give 2*60+15 = 135.
                return (hours == 0 && minutes == 0) ? QueryFilter.NumericEmptyValue : (hours*60 + minutes);
            }
            set
            {
                string hours, minutes;
                if (value == QueryFilter.NumericEmptyValue)
                    hours = minutes = string.Empty;
                else
                {
                    // The reverse split uses integer division and remainder. For example, 135
                    // gives hours "2" and minutes "15", and 59 gives hours "0" and minutes "59".
                    int h = value/60;
                    hours = h.ToString();
                    minutes = (value%60).ToString();
                }

                uxTextBoxHoursStart.Text = hours;
                uxTextBoxMinutesStart.Text = minutes;
            }
        }

        /// <summary>
        /// End duration for the elapsed-time panel, encoded the same way as the start. For example,
        /// "1" and "30" read as 90.
        /// </summary>
        private int ElapsedTimeInMinutesVariationEnd
        {
            get
            {
                int hours = string.IsNullOrEmpty(uxTextBoxHoursEnd.Text) ? 0 : int.Parse(uxTextBoxHoursEnd.Text);
                int minutes = string.IsNullOrEmpty(uxTextBoxMinutesEnd.Text) ? 0 : int.Parse(uxTextBoxMinutesEnd.Text);
                return (hours == 0 && minutes == 0) ? QueryFilter.NumericEmptyValue : (hours*60 + minutes);
            }
            set
            {
                string hours, minutes;
                if (value == QueryFilter.NumericEmptyValue)
                    hours = minutes = string.Empty;
                else
                {
                    int h = value/60;
                    hours = h.ToString();
                    minutes = (value%60).ToString();
                }

                uxTextBoxHoursEnd.Text = hours;
                uxTextBoxMinutesEnd.Text = minutes;
            }
        }

        /// <summary>
        /// Uses the same hours-and-minutes encoding as the elapsed-time properties, but on the
        /// single pair of textboxes in the Next/Last N minutes panel. The value goes into the
        /// filter's Value1ToInteger.
        /// </summary>
        public int NextLastNMinutes//Next X Minutes
        {
            get
            {
                // Blank counts as 0 here, so only both parts blank or zero yields the sentinel.
                int hours = string.IsNullOrEmpty(uxTextBox_NextLastNHours.Text) ? 0 : int.Parse(uxTextBox_NextLastNHours.Text);
                int minutes = string.IsNullOrEmpty(uxTextBox_NextLastNMins.Text) ? 0 : int.Parse(uxTextBox_NextLastNMins.Text);
                return (hours == 0 && minutes == 0) ? QueryFilter.NumericEmptyValue : (hours * 60 + minutes);
            }
            set
            {
                string hours, minutes;
                if (value == QueryFilter.NumericEmptyValue)
                    hours = minutes = string.Empty;
                else
                {
                    int h = value / 60;
                    hours = h.ToString();
                    minutes = (value % 60).ToString();
                }
                uxTextBox_NextLastNHours.Text = hours;
                uxTextBox_NextLastNMins.Text = minutes;
            }
        }

        /// <summary>
        /// A single day count. Blank text maps to NumericEmptyValue, and non-numeric text makes
        /// int.Parse throw.
        /// </summary>
        public int NextLastNDays//Last X Days
        {
            get 
            {
                int result = QueryFilter.NumericEmptyValue;
                if (!string.IsNullOrEmpty(uxTextBox_NextLastNDays.Text))
                    result = int.Parse(uxTextBox_NextLastNDays.Text);
                return result;
            }
            set { uxTextBox_NextLastNDays.Text = (value == QueryFilter.NumericEmptyValue) ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// Resets the panels and then dispatches on the filter's runtime type. The type tests run
        /// in order and only the first match is handled, so a filter matching more than one test is
        /// treated as the earliest type. After the branch, the second (end-value) panel is shown
        /// only for a Between condition, and the validation CSS class is applied.
        /// </summary>
        private void LoadFiledValues(QueryFilter filter)
        {
            uxPlaceHolderDateOnly.Visible = false;
            uxPlaceHolderDateTime.Visible = false;
            uxPlaceHolderElapsedDays.Visible = false;
            uxPlaceHolderMonthYear.Visible = false;
            uxPlaceHolderTime.Visible = false;
            uxPlaceHolderYear.Visible = false;
            uxPlaceHolerElapsedTime.Visible = false;
            uxPlaceHolder_NextLastNDays.Visible = false;
            uxPlaceHolder_NextLastNHours.Visible = false;
            // A detached placeholder, so the Visible assignment after the branches has a target
            // even when no branch sets one, as in the DateAsInteger case. Setting its visibility
            // then changes nothing that is rendered.
            System.Web.UI.HtmlControls.HtmlGenericControl controlToButton = new System.Web.UI.HtmlControls.HtmlGenericControl();

            // For this type only the four Last/Next minutes and days conditions show a panel. Any
            // other condition leaves every panel hidden.
            if (filter is DateAsIntegerQueryFilter)
            {
                    //Next/Last X Hours/Minut

                if (filter.FilterCondition == QueryFilter.FilterConditions.LastNMinutes || filter.FilterCondition == QueryFilter.FilterConditions.NextNMinutes)
                {
                    uxPlaceHolder_NextLastNHours.Visible = true;
                    // Only Value1ToInteger is used; these conditions carry one number.
                    NextLastNMinutes = ((filter as DateAsIntegerQueryFilter)).Value1ToInteger;

                }
                //Next/Last X Days
                else if (filter.FilterCondition == QueryFilter.FilterConditions.LastNDays || filter.FilterCondition == QueryFilter.FilterConditions.NextNDays)
                {
                    uxPlaceHolder_NextLastNDays.Visible = true;
                    NextLastNDays = ((filter as DateAsIntegerQueryFilter)).Value1ToInteger;
                }
            }
            else if (filter is DateOnlyQueryFilter)
            {
                uxPlaceHolderDateOnly.Visible = true;
                // Hidden here as well as by the shared step below, which turns it on again for
                // Between.
                uxPlaceHolderDateOnly_2.Visible = false;
                // The `_2` container holds the end-value inputs, and its visibility is decided
                // after the branches.
                controlToButton = uxPlaceHolderDateOnly_2;
                DateVariationStart = (filter as DateOnlyQueryFilter).Value1ToDate;
                DateVariationEnd = (filter as DateOnlyQueryFilter).Value2ToDate;
            }
            else if (filter is DateTimeQueryFilter)
            {
                uxPlaceHolderDateTime.Visible = true;
                // The end-value container for the date-and-time panel.
                controlToButton = uxPlaceHolderDateTime_2;
                DateTimeVariationStart = (filter as DateTimeQueryFilter).Value1ToDate;
                DateTimeVariationEnd = (filter as DateTimeQueryFilter).Value2ToDate;
            }
            else if (filter is TimeQueryFilter)
            {
                uxPlaceHolderTime.Visible = true;
                // The end-value container for the time panel.
                controlToButton = uxPlaceHolderTime_2;
                TimeVariationStart = (filter as TimeQueryFilter).Value1ToDate;
                TimeVariationEnd = (filter as TimeQueryFilter).Value2ToDate;
            }
            else if (filter is ElapsedDaysQueryFilter)
            {
                uxPlaceHolderElapsedDays.Visible = true;
                // The end-value container for the elapsed-days panel.
                controlToButton = uxPlaceHolderElapsedDays_2;
                ElapsedDaysVariationStart = (filter as ElapsedDaysQueryFilter).Value1ToInteger;
                ElapsedDaysVariationEnd = (filter as ElapsedDaysQueryFilter).Value2ToInteger;
            }
            else if (filter is MonthYearQueryFilter)
            {
                uxPlaceHolderMonthYear.Visible = true;
                controlToButton = uxPlaceHolderMonthYear_2;
                // Months whose value has no dropdown item are ignored by the setter, while years
                // always overwrite their textboxes.
                MonthVariationStart = (filter as MonthYearQueryFilter).Month1;
                MonthVariationEnd = (filter as MonthYearQueryFilter).Month2;
                MonthYearVariationStart = (filter as MonthYearQueryFilter).Year1;
                MonthYearVariationEnd = (filter as MonthYearQueryFilter).Year2;
            }
            else if (filter is YearQueryFilter)
            {
                uxPlaceHolderYear.Visible = true;
                controlToButton = uxPlaceHolderYear_2;
                // Years at or equal to YearEmptyValue are shown as blank.
                YearVariationStart = (filter as YearQueryFilter).Value1ToInteger;
                YearVariationEnd = (filter as YearQueryFilter).Value2ToInteger;
            }
            else if (filter is ElapsedTimeQueryFilter)
            {
                uxPlaceHolerElapsedTime.Visible = true;
                controlToButton = uxPlaceHolerElapsedTime_2;
                // Minutes from the filter are split into hours and minutes text by the property
                // setters.
                ElapsedTimeInMinutesVariationStart = (filter as ElapsedTimeQueryFilter).Value1ToInteger;
                ElapsedTimeInMinutesVariationEnd = (filter as ElapsedTimeQueryFilter).Value2ToInteger;
            }

            // End values were already loaded into the controls above. This step decides only
            // whether their container is shown, and it is visible only for
            // FilterConditions.Between.
            controlToButton.Visible = false;
            if (filter.FilterCondition == QueryFilter.FilterConditions.Between)
            {
                controlToButton.Visible = true;
            }

            //Set the CSSclass for numeric fields to allow client side validation
            uxTextBoxHoursStart.CssClass = uxTextBoxMinutesStart.CssClass = uxTextBoxMinutesEnd.CssClass = uxTextBoxMinutesEnd.CssClass = uxTextBoxHoursEnd.CssClass = uxTextBoxElapsedDaysEnd.CssClass = uxTextBoxElapsedDaysStart.CssClass = uxPlaceHolderMonthYear_uxTextBoxYearStart.CssClass = uxPlaceHolderMonthYear_uxTextBoxYearEnd.CssClass = uxPlaceHolderYear_uxTextBoxYearStart.CssClass = uxPlaceHolderYear_uxTextBoxYearEnd.CssClass = uxTextBox_NextLastNDays.CssClass = uxTextBox_NextLastNHours.CssClass = uxTextBox_NextLastNMins.CssClass = NumericFieldsCSSClassForValidation;
        }

        /// <summary>
        /// Copies control values into the given filter, using the same type order and DateAsInteger
        /// condition checks as LoadFiledValues. Both start and end values are written whatever the
        /// condition is, so hidden end inputs still supply Value2. If a getter throws, for example
        /// on non-numeric text, the values assigned before it remain in the filter. A DateAsInteger
        /// filter with any other condition is left unchanged.
        /// </summary>
        public void FillFilter(QueryFilter filterToFill)
        {
            if (filterToFill is DateAsIntegerQueryFilter)
            {
                //Next/Last X Hours/Minut

                if (filterToFill.FilterCondition == QueryFilter.FilterConditions.LastNMinutes || filterToFill.FilterCondition == QueryFilter.FilterConditions.NextNMinutes)
                    (filterToFill as DateAsIntegerQueryFilter).Value1ToInteger = NextLastNMinutes;
                //Next/Last X Days
                else if (filterToFill.FilterCondition == QueryFilter.FilterConditions.LastNDays || filterToFill.FilterCondition == QueryFilter.FilterConditions.NextNDays)
                    (filterToFill as DateAsIntegerQueryFilter).Value1ToInteger = NextLastNDays;
            }
            else if (filterToFill is DateOnlyQueryFilter)
            {
                (filterToFill as DateOnlyQueryFilter).Value1ToDate = DateVariationStart;
                (filterToFill as DateOnlyQueryFilter).Value2ToDate = DateVariationEnd;
            }

            else if (filterToFill is DateTimeQueryFilter)
            {
                (filterToFill as DateTimeQueryFilter).Value1ToDate = DateTimeVariationStart;
                (filterToFill as DateTimeQueryFilter).Value2ToDate = DateTimeVariationEnd; 
            }

            else if (filterToFill is TimeQueryFilter)
            {
                (filterToFill as TimeQueryFilter).Value1ToDate = TimeVariationStart;
                (filterToFill as TimeQueryFilter).Value2ToDate = TimeVariationEnd; 
            }
            else if (filterToFill is ElapsedDaysQueryFilter)
            {
                (filterToFill as ElapsedDaysQueryFilter).Value1ToInteger = ElapsedDaysVariationStart;
                (filterToFill as ElapsedDaysQueryFilter).Value2ToInteger = ElapsedDaysVariationEnd;
            }
            else if (filterToFill is MonthYearQueryFilter)
            {
                (filterToFill as MonthYearQueryFilter).Month1 = MonthVariationStart;
                (filterToFill as MonthYearQueryFilter).Month2 = MonthVariationEnd;
                (filterToFill as MonthYearQueryFilter).Year1 = MonthYearVariationStart;
                (filterToFill as MonthYearQueryFilter).Year2 = MonthYearVariationEnd;
            }
            else if (filterToFill is YearQueryFilter)
            {
                (filterToFill as YearQueryFilter).Value1ToInteger = YearVariationStart;
                (filterToFill as YearQueryFilter).Value2ToInteger = YearVariationEnd;
            }
            else if (filterToFill is ElapsedTimeQueryFilter)
            {
                (filterToFill as ElapsedTimeQueryFilter).Value1ToInteger = ElapsedTimeInMinutesVariationStart;
                (filterToFill as ElapsedTimeQueryFilter).Value2ToInteger = ElapsedTimeInMinutesVariationEnd;
            }
        }

        /// <summary>
        /// Intentionally empty. All control state is set through CurrentFilter and read through
        /// FillFilter.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
