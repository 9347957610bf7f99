namespace Fenvolia.cSupport.Web.UI.ServiceContractPages.Dialogs
{
    public partial class Delete
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm frmDelete;

        protected global::System.Web.UI.ScriptManager uxScriptManager;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow Tr1;

        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Delete;

        protected global::System.Web.UI.WebControls.Label lblConfirmDelete;

        protected global::System.Web.UI.WebControls.Button btnConfirmDelete;

        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Message;

        protected global::System.Web.UI.WebControls.Literal uxLiteral_HeaderMessage;

        protected global::System.Web.UI.WebControls.Literal uxLiteral_Message;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
    }
}
