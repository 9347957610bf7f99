namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    public partial class ViewHistoryNote
    {
        protected global::System.Web.UI.WebControls.Literal ltlTitle;

        protected global::System.Web.UI.HtmlControls.HtmlForm frmViewHistoryNote;

        protected global::System.Web.UI.ScriptManager uxScriptManager;

        protected global::System.Web.UI.WebControls.Label lblHistoryType;

        protected global::System.Web.UI.WebControls.Literal ltlDateCreated;

        protected global::System.Web.UI.WebControls.Literal ltlAuthor;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divHistoryNote;

        protected global::System.Web.UI.WebControls.Panel uxPanel_TimeWorked;

        protected global::System.Web.UI.WebControls.Literal ltlTimeWorkedHr;

        protected global::System.Web.UI.WebControls.Literal ltlTimeWorkedMin;
    }
}
