namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CostCenter {
		protected global::Fenvolia.Desktop.UserControls.Configuration.Purchasing.CostCenterPage CostCenterPage;
	}
}
