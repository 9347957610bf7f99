namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
  public partial class EndUserDesktopDesign
  {
    protected global::Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.EndUserDesktopDesign uxEndUserDesktopDesign;
  }
}
