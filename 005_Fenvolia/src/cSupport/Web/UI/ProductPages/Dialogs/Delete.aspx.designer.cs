namespace Fenvolia.cSupport.Web.UI.ProductPages.Dialogs
{
    public partial class Delete
    {
		protected System.Web.UI.HtmlControls.HtmlForm frmDelete;
		protected System.Web.UI.ScriptManager uxScriptManager;
		protected System.Web.UI.HtmlControls.HtmlTableRow Tr1;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Delete;
		protected System.Web.UI.WebControls.Label lblConfirmDelete;
		protected System.Web.UI.WebControls.Button btnConfirmDelete;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Message;
		protected System.Web.UI.WebControls.Literal uxLiteral_Message;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
    }
}
