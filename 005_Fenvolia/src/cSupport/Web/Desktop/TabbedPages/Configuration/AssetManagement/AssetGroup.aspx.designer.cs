namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.AssetManagement
{
	public partial class AssetGroup
	{
		protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;
		protected global::Telerik.Web.UI.RadPageView uxPageViewDetails;
		protected global::System.Web.UI.WebControls.TextBox tbGroup;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButton_DescriptionSpellCheck;
		protected global::Telerik.Web.UI.RadSpell uxRadSpell_Description;
		protected global::System.Web.UI.WebControls.TextBox tbDesc;
		protected global::Telerik.Web.UI.RadPageView uxPageViewMembership;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButtonAddAssets;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButtonRemoveAssets;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwAssetGroups;
		protected global::Telerik.Web.UI.RadPageView uxPageViewSupportRepMembership;
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddGroupAccessGroup;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveGroupAccessGroup;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_GroupAccess;
		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_GroupAccess;
		protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl idDeleteGroupButton;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_GroupAccess;
		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect_GroupsWithAccess;
		protected global::System.Web.UI.WebControls.Button uxButton_AddGroupsWithAccess;
		protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNewAssets;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnNewAssets;
		protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDeleteGroup;
	}
}
