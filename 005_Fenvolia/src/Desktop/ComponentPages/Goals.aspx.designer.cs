namespace Fenvolia.Desktop.ComponentPages
{
    public partial class Goals
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel uxupn_Goals;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddProduct;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_Goals;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Goals;

        protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;

        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;

        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
    }
}
