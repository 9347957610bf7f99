namespace Fenvolia.cSupport.Web.Licensing
{
    public partial class Sessions
    {
        protected global::System.Web.UI.WebControls.Label lblSessions;

        protected global::System.Web.UI.WebControls.ImageButton imgRefresh;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor idDelete;

        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CurrentUtcDateTime;

        protected global::System.Web.UI.WebControls.Label uxLabel_CurrentUtcDateTime;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idViewFrame;

        protected global::Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid viwActiveSessions;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPerformDelete;
    }
}
