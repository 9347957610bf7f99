namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class ViewDateFilter
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderDateOnly;
        protected Telerik.Web.UI.RadDatePicker uxRadDatePickerStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderDateOnly_2;
        protected Telerik.Web.UI.RadDatePicker uxRadDatePickerEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderDateTime;
        protected Telerik.Web.UI.RadDateTimePicker uxRadDateTimePickerStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderDateTime_2;
        protected Telerik.Web.UI.RadDateTimePicker uxRadDateTimePickerEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderTime;
        protected Telerik.Web.UI.RadTimePicker uxRadTimePickerStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderTime_2;
        protected Telerik.Web.UI.RadTimePicker uxRadTimePickerEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolerElapsedTime;
        protected System.Web.UI.WebControls.TextBox uxTextBoxHoursStart;
        protected System.Web.UI.WebControls.TextBox uxTextBoxMinutesStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolerElapsedTime_2;
        protected System.Web.UI.WebControls.TextBox uxTextBoxHoursEnd;
        protected System.Web.UI.WebControls.TextBox uxTextBoxMinutesEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderElapsedDays;
        protected System.Web.UI.WebControls.TextBox uxTextBoxElapsedDaysStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderElapsedDays_2;
        protected System.Web.UI.WebControls.TextBox uxTextBoxElapsedDaysEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderMonthYear;
        protected System.Web.UI.WebControls.DropDownList uxPlaceHolderMonthYear_uxDropDownListMonthStart;
        protected System.Web.UI.WebControls.TextBox uxPlaceHolderMonthYear_uxTextBoxYearStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderMonthYear_2;
        protected System.Web.UI.WebControls.DropDownList uxPlaceHolderMonthYear_uxDropDownListMonthEnd;
        protected System.Web.UI.WebControls.TextBox uxPlaceHolderMonthYear_uxTextBoxYearEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderYear;
        protected System.Web.UI.WebControls.TextBox uxPlaceHolderYear_uxTextBoxYearStart;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolderYear_2;
        protected System.Web.UI.WebControls.TextBox uxPlaceHolderYear_uxTextBoxYearEnd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolder_NextLastNDays;
        protected System.Web.UI.WebControls.TextBox uxTextBox_NextLastNDays;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxPlaceHolder_NextLastNHours;
        protected System.Web.UI.WebControls.TextBox uxTextBox_NextLastNHours;
        protected System.Web.UI.WebControls.TextBox uxTextBox_NextLastNMins;
    }
}
