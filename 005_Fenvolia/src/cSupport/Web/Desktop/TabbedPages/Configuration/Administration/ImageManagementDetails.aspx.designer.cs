namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class ImageManagementDetails
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_ImageDirectoryDetails;
        protected global::System.Web.UI.WebControls.Panel uxPanel_GroupAccess;
        protected global::System.Web.UI.WebControls.Label uxLabel_GroupAccessFolderName;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddGroup;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveGroup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_GroupAccess;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_GroupAccess;
        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_AvailableToEud;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.Panel uxPanel_GroupSelect;
        protected global::System.Web.UI.WebControls.Button uxButton_AddSelectedGroups;
        protected global::System.Web.UI.WebControls.Button uxButton_CancelAddGroups;
    }
}
