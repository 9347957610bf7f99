namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class AssetScanViewer
    {
        protected global::System.Web.UI.WebControls.HyperLink uxHyperLink_NewScan;

        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DisplayType;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idViewFrame;

        protected global::Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid dgScans;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ContainerType;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_WorkItemNumber;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AssetGuids;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AssetTypeIds;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_InventoryAssetID;

        protected global::System.Web.UI.WebControls.Button uxButton_Reload;
    }
}
