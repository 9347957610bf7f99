namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class TemplateProductViewer
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_PurchaseProducts;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddProduct;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteProduct;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Products;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Products;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertIds;
    }
}
