namespace Fenvolia.cSupport.Web.UI.Common.UserControls {

    public partial class AssetSelect {
        protected global::System.Web.UI.WebControls.Panel uxPanel_AssetSearch;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_AssetSearchColumn;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_AssetSearchType;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_AssetSearch;
        protected global::System.Web.UI.WebControls.Button uxButton_AssetSearch;
        protected global::System.Web.UI.WebControls.Button uxButton_AssetShowAll;
        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Assets;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerId;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerSearch;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CompanySearch;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_InventorySearch;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_LastSearch;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ContainerType;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CompanyId;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ExcludeAssetsWithConfigurationItems;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IncludePCAssetTypesOnly;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Assets;
    }
}
