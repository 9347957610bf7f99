namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
  public partial class Sessions
  {
    protected global::Fenvolia.cSupport.Web.Licensing.Sessions uxSessionView;
  }
}
