namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
	public partial class ViewSchedule
	{
		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect uxRepSelect;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.ScriptManager uxScriptManager;

		protected global::System.Web.UI.UpdatePanel uxUpdatePanel;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_PreviousAppointment;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_NextAppointment;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Print;

		protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_SearchField;

		protected global::System.Web.UI.WebControls.Panel uxPanel_SearchDates;

		protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_DateSearchType;

		protected global::Telerik.Web.UI.RadDatePicker uxDatePicker_StartDate;

		protected global::Telerik.Web.UI.RadDatePicker uxDatePicker_EndDate;

		protected global::System.Web.UI.WebControls.Button uxButton_Search;

		protected global::System.Web.UI.WebControls.Button uxButton_ShowAll;

		protected global::System.Web.UI.WebControls.Panel uxPanel_SearchReps;

		protected global::System.Web.UI.WebControls.Button uxButton_SearchRepsOK;

		protected global::System.Web.UI.WebControls.Button uxButton_SearchRepsCancel;

		protected global::Telerik.Web.UI.RadScheduler uxScheduler_Changes;

		protected global::Telerik.Web.UI.RadCalendar uxCalendar_SharedCalendar;
	}
}
