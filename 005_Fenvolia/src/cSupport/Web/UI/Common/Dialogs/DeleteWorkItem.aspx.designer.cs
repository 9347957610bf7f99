namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class DeleteWorkItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager uxScriptManager;
        protected global::System.Web.UI.HtmlControls.HtmlTable uxTable_DeleteSingleProblem;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell uxtd_Delete;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DeleteConfirmation;
        protected global::System.Web.UI.WebControls.Label uxlbl_MultipleDelete;
        protected global::System.Web.UI.WebControls.Button uxButton_ConfirmDelete;
        protected global::System.Web.UI.WebControls.Button uxButton_DenyDelete;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DeleteChildChanges;
        protected global::System.Web.UI.WebControls.Literal uxLiteral_ChildChanges;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteParentEntryAndChildren;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteParentEntryOnly;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trDeleteScheduledChanges;
        protected global::System.Web.UI.WebControls.Literal ltlScheduledChanges;
        protected global::System.Web.UI.WebControls.Button btnDeleteScheduledChildren;
        protected global::System.Web.UI.WebControls.Button btnDeleteScheduleOnly;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DeleteRelatedIncidents;
        protected global::System.Web.UI.WebControls.Literal uxLiteral_DeleteRelatedIncidents;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteEntryAndRelated;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteEntryOnly;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trDeleteSourceIncidents;
        protected global::System.Web.UI.WebControls.Literal ltlSourceIncidents;
        protected global::System.Web.UI.WebControls.Button btnDeleteSourceIncidents;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_DeleteChildren;
    }
}
