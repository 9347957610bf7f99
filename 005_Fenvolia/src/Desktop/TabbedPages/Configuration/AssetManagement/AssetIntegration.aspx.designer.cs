namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    public partial class AssetIntegration
    {
        protected global::System.Web.UI.WebControls.Panel uxPanelIntegrationDefinitionList;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Create;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Copy;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Sync;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_IntegrationDefinitions;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_IntegrationDefinitions;
    }
}
