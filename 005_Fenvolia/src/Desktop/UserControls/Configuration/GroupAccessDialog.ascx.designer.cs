namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class GroupAccessDialog
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_GroupAccess;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::System.Web.UI.WebControls.Panel uxAccessGroupsGrid;

        protected global::System.Web.UI.WebControls.Panel optionsPanel;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddGroup;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveGroup;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_PermissionGroups;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_GroupPermissions;

        protected global::System.Web.UI.WebControls.Button uxButton_Close;

        protected global::System.Web.UI.WebControls.Panel uxPanel_AddGroups;

        protected global::System.Web.UI.WebControls.Button uxButton_Add;

        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
