namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CostCentersAndJobFunctions {
		protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
		protected global::Telerik.Web.UI.RadPageView uxPageViewCostCenters;
		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterViewer uxCostCenterViewer;
		protected global::Telerik.Web.UI.RadPageView uxPageViewJobFunctions;
		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.JobFunctionViewer uxJobFunctionViewer;
	}
}
