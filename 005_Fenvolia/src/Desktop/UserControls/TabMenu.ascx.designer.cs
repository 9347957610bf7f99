namespace Fenvolia.Desktop.UserControls
{
	public partial class TabMenu
	{
		protected global::Fenvolia.cSupport.Web.UI.Common.userControls.SelectCustomerDialog uxSelectCustomerDialog;

		protected global::System.Web.UI.HtmlControls.HtmlAnchor uxLink_Action;

		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_DesktopCreateToolbar_Left;

		protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.DesktopCreateToolbar uxDesktopCreateToolbar_Left;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxUl_Tabs;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ContextMenus;

		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_DesktopCreateToolbar_Right;

		protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.DesktopCreateToolbar uxDesktopCreateToolbar_Right;

		protected global::Telerik.Web.UI.RadContextMenu uxRadContextMenu_BigMenu;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_MenuAction;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_NewTabName;

		protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SharedTab;

		protected global::System.Web.UI.WebControls.Button uxButton_SelectServices;
	}
}
