namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CostCenterSelect
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_CostCenter;
        protected global::System.Web.UI.WebControls.Label uxLabel_CostCenter;
        protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_CostCenters;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_JobFunction;
        protected global::System.Web.UI.WebControls.Label uxLabel_JobFunction;
    }
}
