namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
    public partial class WorkflowTemplates
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Tree;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_New;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Add;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddExisting;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Insert;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_InsertExisting;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Edit;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteNodeAndChildren;
        protected global::System.Web.UI.WebControls.Button uxButton_DeleteSingleNode;
        protected global::System.Web.UI.WebControls.Button uxButton_CancelDelete;
        protected global::System.Web.UI.WebControls.Label uxLabel_AddOrInsert;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_CancelAddInsert;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AddInsertMode;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreviouslySelectedNode;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedNode;
        protected global::System.Web.UI.WebControls.Button uxButton_AddInsert;
        protected global::Telerik.Web.UI.RadTreeView uxTreeView_Hierarchy;
    }
}
