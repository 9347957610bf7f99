namespace Fenvolia.Desktop.MasterPages
{
	public partial class Configuration
	{
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageStyle;
		protected global::Fenvolia.Desktop.UserControls.Configuration.ConfigurationMenu Menu;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageMenu;
		protected global::Fenvolia.Desktop.UserControls.Configuration.Breadcrumb Breadcrumb;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderPageBody;
		protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderForm2;
	}
}
