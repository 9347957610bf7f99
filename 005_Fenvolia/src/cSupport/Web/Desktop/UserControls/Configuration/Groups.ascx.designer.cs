namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration
{
  public partial class Groups
  {
    protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;

    protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;

    protected global::Telerik.Web.UI.RadPageView uxPageViewSupportRep;

    protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_RepGroups;

    protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_RepGroups;

    protected global::Telerik.Web.UI.RadPageView uxPageViewCustomer;

    protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_CustomerGroups;

    protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CustomerGroups;

    protected global::Telerik.Web.UI.RadPageView uxPageViewAsset;

    protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_AssetGroups;

    protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AssetGroups;

    protected global::Telerik.Web.UI.RadPageView uxPageViewConfigurationItem;

    protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxggv_ConfigurationItemGroups;

    protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ConfigurationItemGroups;

    protected global::System.Web.UI.WebControls.Button uxButton_DeleteRepGroup;

    protected global::System.Web.UI.WebControls.Button uxButton_DeleteCustomerGroup;

    protected global::System.Web.UI.WebControls.Button uxButton_DeleteAssetGroup;

    protected global::System.Web.UI.WebControls.Button uxButton_DeleteConfigurationItemGroup;
  }
}
