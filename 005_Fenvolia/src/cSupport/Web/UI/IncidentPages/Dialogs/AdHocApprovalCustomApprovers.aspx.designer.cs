namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{

    public partial class AdHocApprovalCustomApprovers
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager uxScriptManager;
        protected global::System.Web.UI.WebControls.ValidationSummary uxValidationSummary;
        protected global::System.Web.UI.WebControls.Label uxLabel_ApprovalType;
        protected global::System.Web.UI.WebControls.Label uxLabel_ApprovalTypeValue;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ConcurrentCounts;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Label uxLabel_FinalApprovalCount;
        protected global::System.Web.UI.WebControls.Label uxLabel_FinalApprovalCountValue;
        protected global::System.Web.UI.WebControls.Label uxLabel_FinalDeclineCount;
        protected global::System.Web.UI.WebControls.Label uxLabel_FinalDeclineCountValue;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Approvers;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ApproversGrid;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ShowAddApprovers;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveApprovers;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl approversDiv;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Approvers;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Approvers;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AddApprovers;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect uxSelectApprovers;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Panel uxPanel_StandardButtons;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.Panel uxPanel_AddApproverButtons;
        protected global::System.Web.UI.WebControls.Button uxButton_AddApporvers;
        protected global::System.Web.UI.WebControls.Button uxButton_CancelAddApprovers;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsDisabledEudOk;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsEudAccesGrantOk;
    }

}
