namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
	public partial class Viewer
	{
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AccessDenied;
		protected global::Telerik.Web.UI.RadSplitter uxRadSplitter;
		protected global::Telerik.Web.UI.RadPane uxRadPane_Categories;
		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CategoriesPaneContent;
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CategoryCommands;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButton_Refresh;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButton_CancelSearch;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButton_Export;
		protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_Categories;
		protected global::Telerik.Web.UI.RadSplitBar uxRadSplitBar;
		protected global::Telerik.Web.UI.RadPane uxRadPane_Grid;
		protected global::System.Web.UI.UpdatePanel UpdatePanel2;
		protected global::Telerik.Web.UI.RadGrid uxRadGrid_Results;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_QueryPickerId;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SID;
		protected global::System.Web.UI.UpdatePanel UpdatePanel3;
		protected global::System.Web.UI.WebControls.Button uxButton_Export;
		protected global::System.Web.UI.WebControls.Button uxButton_Refresh;
		protected global::System.Web.UI.WebControls.Button uxButton_CancelSearch;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_TotalRecordCount;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ExportOption_StartPageIndex;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ExportOption_RecordCount;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ExportOption_Format;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ExportOption_ExportedFromTreeView;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PageSize;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedQueryId;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedQueryLastModifiedDate;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_LastColumnWidth;
		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsPreview;
	}
}
