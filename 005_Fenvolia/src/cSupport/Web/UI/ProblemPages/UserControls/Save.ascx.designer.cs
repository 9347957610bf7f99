namespace Fenvolia.cSupport.Web.UI.ProblemPages.UserControls
{
    public partial class Save
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_IncidentResolution;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SaveProblem;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_HistoryNoteSpellCheck;

        protected global::Telerik.Web.UI.RadSpell uxRadSpell_HistoryNote;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_IncidentResolutionSpellCheck;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_IncidentResolution;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AddWorkHistory;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label lblTimeWorked;

        protected global::System.Web.UI.WebControls.TextBox txtTimeWorkedHr;

        protected global::System.Web.UI.WebControls.TextBox txtTimeWorkedMin;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow idWorkHistoryComment;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtWorkHistoryComment;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_OtherActions;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_CreateKbase;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_CreateKbase;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_UpdateIncidents;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_UpdateRelatedIncidents;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_IncidentResolution;

        protected global::System.Web.UI.WebControls.Label uxLabel_IncidentResolution;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Buttons;

        protected global::System.Web.UI.WebControls.Button uxButton_Continue;

        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_TimeRequired;
    }
}
