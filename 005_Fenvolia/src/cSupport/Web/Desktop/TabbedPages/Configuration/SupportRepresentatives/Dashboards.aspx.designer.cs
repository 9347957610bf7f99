namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
  public partial class Dashboards
  {
    protected global::Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage DashboardsPage;
  }
}
