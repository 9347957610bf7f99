namespace Fenvolia.Desktop.UserControls.Reports
{
  public partial class SQLReportMenu
  {
    protected global::Telerik.Web.UI.RadMenu uxRadMenu;
  }
}
