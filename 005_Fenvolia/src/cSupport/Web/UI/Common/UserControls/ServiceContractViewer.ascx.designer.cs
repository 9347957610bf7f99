namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractViewer
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddNewServiceContract;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddServiceContract;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteServiceContract;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ServiceContracts;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ServiceContracts;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertIds;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CurrentServiceContracts;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_NewServiceContracts;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_EntityId;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Enabled;
    }
}
