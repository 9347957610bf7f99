namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
  public partial class ImpactUrgency
  {
    protected global::Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency uxImpactUrgency;
  }
}
