namespace Fenvolia.Desktop.ComponentPages
{
    public partial class UrlViewer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel uxpn_Url;
        protected global::System.Web.UI.WebControls.Image uxImage_Configuration;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Content;
        protected global::System.Web.UI.WebControls.Panel uxPanelMessage;
        protected global::System.Web.UI.WebControls.Label uxLabel_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxif_UrlViewer;
        protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;
        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;
        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
    }
}
