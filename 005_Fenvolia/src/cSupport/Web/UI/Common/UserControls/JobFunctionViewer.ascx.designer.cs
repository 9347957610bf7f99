namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class JobFunctionViewer
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_JobFunctions;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddJobFunction;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteJobFunction;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_JobFunctions;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_JobFunctions;
    }
}
