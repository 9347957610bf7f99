namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement
{
    public partial class ApprovalCycleDelete
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ReferencedApprovalCycles;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ReferencedApprovalCycles;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_None;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_AllApprovalCycles;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AllApprovalCycles;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Buttons;
        protected global::System.Web.UI.WebControls.Button uxButton_Ok;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
