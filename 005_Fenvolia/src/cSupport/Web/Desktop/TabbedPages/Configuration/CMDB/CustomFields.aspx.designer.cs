namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class CustomFields
    {
        protected global::Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;
    }
}
