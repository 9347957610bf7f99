namespace Fenvolia.Desktop.MasterPages
{
	public partial class Site
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.HtmlControls.HtmlTitle Title1;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageStyle;
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.ScriptManager ScriptManager;
		protected global::Fenvolia.Desktop.UserControls.LoginPanel LoginPanel;
		protected global::Fenvolia.Desktop.UserControls.TabMenu TabMenu;
		protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PageMenu;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageMenu;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageBody;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderForm2;
	}
}
