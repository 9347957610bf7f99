namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class ImageManagement
    {
        protected global::System.Web.UI.UpdatePanel uxPanel_TreeView;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddFolder;
        protected global::System.Web.UI.WebControls.Label uxLabel_AddInsertSpacer;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_InsertImage;
        protected global::System.Web.UI.WebControls.Label uxLabel_InsertEditSpacer;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Edit;
        protected global::System.Web.UI.WebControls.Label uxLabel_RenameSpacer;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Rename;
        protected global::System.Web.UI.WebControls.Label uxLabel_DeleteSpacer;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;
        protected global::Telerik.Web.UI.RadTreeView uxTreeView_ImageDirectories;
        protected global::System.Web.UI.WebControls.Button uxButton_UpdateTree;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedNode;
        protected global::Telerik.Web.UI.RadWindow uxRadWindow_InsertImage;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_ImageDirectoryDetails;
        protected global::System.Web.UI.WebControls.Panel uxPanel_GroupAccess;
        protected global::System.Web.UI.WebControls.Label uxLabel_GroupAccessFolder;
        protected global::System.Web.UI.WebControls.Label uxLabel_GroupAccessFolderValue;
        protected global::System.Web.UI.WebControls.Label uxLabel_AvailableToEud;
        protected global::System.Web.UI.WebControls.Repeater uxRepeter_GroupAccess;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ImagePreview;
        protected global::System.Web.UI.WebControls.Label uxLabel_ImagePreviewImageName;
        protected global::System.Web.UI.WebControls.Image uxImage_Preview;
    }
}
