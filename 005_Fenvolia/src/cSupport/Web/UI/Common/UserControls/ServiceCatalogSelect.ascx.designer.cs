namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ServiceCatalogSelect
    {
        protected global::Telerik.Web.UI.RadComboBox uxRadComboBox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxUl_ServiceCatalogs;
        protected global::System.Web.UI.WebControls.Label uxLabel_CustomerHasNoAccess;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedValue;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Customer;
    }
}
