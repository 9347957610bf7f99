namespace Fenvolia.Desktop.ComponentPages
{
    public partial class KnowledgeSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel uxupn_Knowledge;

        protected global::System.Web.UI.WebControls.Image uxImage_Configuration;

        protected global::System.Web.UI.WebControls.Panel uxPanel_Search;

        protected global::System.Web.UI.WebControls.TextBox uxtb_SearchTerm;

        protected global::AjaxControlToolkit.TextBoxWatermarkExtender uxtbwe_SearchTerm;

        protected global::System.Web.UI.WebControls.Button uxbtn_SearchButton;

        protected global::System.Web.UI.WebControls.Label uxlbl_NoResults;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_Knowledge;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Knowledge;

        protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;

        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;

        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
    }
}
