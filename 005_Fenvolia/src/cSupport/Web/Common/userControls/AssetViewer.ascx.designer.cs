namespace Fenvolia.cSupport.Web.Common.userControls
{
	public partial class AssetViewer
	{
		protected global::System.Web.UI.UpdatePanel updatePanel;

		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AddRemoveUpdateButtons;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Add;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Remove;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_UpdateItemCounts;

		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_UpdateItemCountsButtons;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_UpdateItemCountsUpdate;

		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_UpdateItemCountsCancel;

		protected global::System.Web.UI.WebControls.Panel uxPanel_MultiView;

		protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_AssetDisplay;

		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Assets;

		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Assets;

		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxFenvoliaGridView_UpdateItemCounts;

		protected global::System.Web.UI.WebControls.Panel uxPanel_SingleView;

		protected global::System.Web.UI.WebControls.Table tlbAssetDetails;

		protected global::System.Web.UI.WebControls.Label lblAssetName;

		protected global::System.Web.UI.WebControls.LinkButton txtAssetName;

		protected global::System.Web.UI.WebControls.Label lblAssetType;

		protected global::System.Web.UI.WebControls.TextBox txtAssetType;

		protected global::System.Web.UI.WebControls.PlaceHolder pnlAssetCustomFields;

		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFields AssetCustomFields;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AssetIds;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ContainerType;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_WorkItemItemCounts;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_NewAssetIds;

		protected global::System.Web.UI.WebControls.Button uxButton_Refresh;
	}
}
