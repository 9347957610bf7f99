namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CustomStatuses
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel_CustomStatuses;
        protected global::System.Web.UI.WebControls.Panel uxPanel_IncidentStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_IncidentAddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_IncidentDelete;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_IncidentStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_IncidentStatuses;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ProblemStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ProblemAddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ProblemDeleteStatus;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ProblemStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ProblemStatuses;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ChangeStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ChangeAddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ChangeDeleteStatus;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ChangeStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ChangeStatuses;
        protected global::System.Web.UI.WebControls.Panel uxPanel_PurchaseStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_PurchaseAddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_PurchaseDeleteStatus;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_PurchaseStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_PurchaseStatuses;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ServiceContractStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ServiceContractAddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ServiceContractDeleteStatus;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ServiceContractStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ServiceContractStatuses;
    }
}
