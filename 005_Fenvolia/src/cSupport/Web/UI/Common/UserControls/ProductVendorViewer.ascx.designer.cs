namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class ProductVendorViewer
	{
		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_ProductVendors;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddVendor;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteProduct;

		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Vendors;

		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Vendors;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertIds;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertCustomerIds;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertCompanyIds;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertRepIds;
	}
}
