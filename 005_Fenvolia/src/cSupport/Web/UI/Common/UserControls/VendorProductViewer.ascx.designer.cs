namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class VendorProductViewer
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxy_VendorProductViewer;

        protected global::Telerik.Web.UI.RadAjaxManagerProxy RadAjaxManagerProxy_VendorProductViewer;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddProduct;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteProduct;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Products;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Products;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertIds;
    }
}
