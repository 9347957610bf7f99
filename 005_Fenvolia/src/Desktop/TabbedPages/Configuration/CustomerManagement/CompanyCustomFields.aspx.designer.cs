namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
  public partial class CompanyCustomFields
  {
    protected global::Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;
  }
}
