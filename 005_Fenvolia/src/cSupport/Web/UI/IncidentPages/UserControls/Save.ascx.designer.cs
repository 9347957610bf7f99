namespace Fenvolia.cSupport.Web.UI.IncidentPages.UserControls
{
	public partial class Save
	{
		protected global::Fenvolia.cSupport.Web.UI.WebControls.IncidentStatusDropDownList uxDropDownList_IncidentStatus;

		protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_IncidentResolution;

		protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SaveIncident;

		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

		protected global::System.Web.UI.WebControls.Panel uxPanel_SavePortion;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_HistoryNoteSpellCheck;

		protected global::Telerik.Web.UI.RadSpell uxRadSpell_HistoryNote;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_CustomerHistoryNoteSpellCheck;

		protected global::Telerik.Web.UI.RadSpell uxRadSpell_CustomerHistoryNote;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl idMainDialogContent;

		protected global::System.Web.UI.WebControls.Label lblStatus;

		protected global::System.Web.UI.WebControls.Label lblPriority;

		protected global::System.Web.UI.HtmlControls.HtmlSelect ddlPriority;

		protected global::System.Web.UI.WebControls.Label lblFollowUp;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl idFollowUp;

		protected global::Telerik.Web.UI.RadDatePicker uxRadDatePicker_FollowupDate;

		protected global::System.Web.UI.WebControls.Label lblWorkHistory;

		protected global::System.Web.UI.WebControls.Label lblTimeWorked;

		protected global::System.Web.UI.WebControls.TextBox txtTimeWorkedHr;

		protected global::System.Web.UI.WebControls.Label uxLabel_Hours;

		protected global::System.Web.UI.WebControls.TextBox txtTimeWorkedMin;

		protected global::System.Web.UI.WebControls.Label uxLabel_Minutes;

		protected global::System.Web.UI.HtmlControls.HtmlTableRow idWorkHistoryComment;

		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtWorkHistoryComment;

		protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ApplyToServiceContract;

		protected global::System.Web.UI.WebControls.Label uxLabel_ApplyToServiceContract;

		protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_ApplyToServiceContract;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl idCustomerWorkHistory;

		protected global::System.Web.UI.WebControls.Label Label1;

		protected global::System.Web.UI.HtmlControls.HtmlTextArea txtCustomerHistoryComment;

		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;

		protected global::System.Web.UI.WebControls.Button uxButton_Cancel;

		protected global::System.Web.UI.WebControls.Panel uxPanel_IncidentResolution;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_IncidentResolution;

		protected global::System.Web.UI.WebControls.Button uxButton_IncidentResolutionOk;

		protected global::System.Web.UI.WebControls.Button uxButton_IncidentResolutionCancel;

		protected global::System.Web.UI.WebControls.Panel uxPanel_KbasePortion;

		protected global::System.Web.UI.WebControls.Button uxButton_SaveKbaseYes;

		protected global::System.Web.UI.WebControls.Button uxButton_SaveKbaseNo;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SaveToKbaseDecision;
	}
}
