namespace Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts
{
    public partial class AlertDesigner
    {
        protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker uxQueryPicker_Manager;
        protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.ChartPicker uxChartPicker;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect uxRepSelect;
        protected global::System.Web.UI.ScriptManagerProxy uxScriptManagerProxy;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Body;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_NotificationBar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Wrapper;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ChartArea;
        protected global::System.Web.UI.WebControls.Label uxLabel_StepOne;
        protected global::System.Web.UI.WebControls.Label uxLabel_QueryPicker;
        protected global::System.Web.UI.WebControls.Label uxLabel_ChartPicker;
        protected global::System.Web.UI.WebControls.Label uxLabel_StepThree;
        protected global::System.Web.UI.WebControls.Label uxLabel_AlertTitle;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_AlertTitle;
        protected global::System.Web.UI.WebControls.Label uxLabel_ComparisonTypes;
        protected global::Telerik.Web.UI.RadComboBox uxRadComboBox_ComparisonTypes;
        protected global::System.Web.UI.WebControls.Label uxLabel_Threshold;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Threshold;
        protected global::System.Web.UI.WebControls.Label uxLabel_ReinstatementInterval;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_TimeWorkedHr;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_TimeWorkedMin;
        protected global::System.Web.UI.WebControls.Label uxLabel_CurrentValue;
        protected global::System.Web.UI.WebControls.Label uxLabel_CurrentValue_Display;
        protected global::System.Web.UI.WebControls.Label uxLabel_AlertViaDashboard;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AlertViaDashboard;
        protected global::System.Web.UI.WebControls.Label uxLabel_AlertViaEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AlertViaEmail;
        protected global::System.Web.UI.WebControls.Label uxLabel_EmailCustomNotification;
        protected global::Telerik.Web.UI.RadComboBox uxRadComboBox_EmailCustomNotifications;
        protected global::System.Web.UI.WebControls.Label uxLabel_AlertViaPager;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AlertViaPager;
        protected global::System.Web.UI.WebControls.Label uxLabel_PagerCustomNotification;
        protected global::Telerik.Web.UI.RadComboBox uxRadComboBox_PagerCustomNotifications;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AvailabilityOptions;
        protected global::System.Web.UI.WebControls.Label uxLabel_Availability;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ManageAvailability;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_SaveAs;
        protected global::System.Web.UI.WebControls.Button uxButton_Delete;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.Label uxLabel_StepTwo;
        protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_AlertConfig;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Help;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Availability;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Options;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddRestriction;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveRestriction;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Restrictions;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Restrictions;
        protected global::System.Web.UI.WebControls.Button uxButton_Finish;
        protected global::System.Web.UI.WebControls.Panel uxPanel_AddRepsOrGroups;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_RepOrGroup;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Groups;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Reps;
        protected global::System.Web.UI.WebControls.Button uxButton_AddRestriction;
        protected global::System.Web.UI.WebControls.Button uxButton_CancelAdd;
        protected global::System.Web.UI.WebControls.Button uxButton_ReturnFromEdit;
    }
}
