namespace Fenvolia.cSupport.Web.UI.Headlines.Dialogs
{
    public partial class Delete
    {
        protected global::System.Web.UI.WebControls.Label lblConfirmDelete;

        protected global::System.Web.UI.WebControls.Button btnConfirmDelete;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
    }
}
