namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public partial class CustomerCustomFields
    {
        protected global::Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;
    }
}
