namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CostCenterViewer
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_CostCenters;
        protected global::System.Web.UI.WebControls.HyperLink uxHyperLink_AddCistCenter;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteCostCenter;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_CostCenters;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CostCenters;
    }
}
