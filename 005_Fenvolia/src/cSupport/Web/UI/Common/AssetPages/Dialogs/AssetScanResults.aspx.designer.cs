namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    public partial class AssetScanResults
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm ScanResults;
        protected global::System.Web.UI.ScriptManager uxScriptManager;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
        protected global::Fenvolia.cAsset.Web.UI.WebControls.Asset assetControl;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDynamicScanIdentifier;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtInventoryScanIdentifier;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAssetGUID;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtWorkItemNumber;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAttachToAsset;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAttachToIncident;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDetachFromAsset;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDetachFromIncident;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAssetGuidToAttach;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAssetGuidToDelete;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSaveAndClose;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_WorkItemType;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSaveDynamicScan;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAttach;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDetach;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AssetIdentifierToAttach;
    }
}
