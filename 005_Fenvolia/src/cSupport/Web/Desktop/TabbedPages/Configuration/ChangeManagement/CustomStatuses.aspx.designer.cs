namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ChangeManagement
{
	public partial class CustomStatuses
	{
		protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses uxCustomStatuses_Change;
	}
}
