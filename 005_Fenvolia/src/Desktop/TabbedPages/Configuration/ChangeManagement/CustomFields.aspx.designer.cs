namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
    /// <summary>
    /// Custom fields page controls.
    /// </summary>
    public partial class CustomFields
    {
        /// <summary>
        /// The custom fields configuration control.
        /// </summary>
        protected global::Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;
    }
}
