namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CustomFields {
		protected global::Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;
	}
}
