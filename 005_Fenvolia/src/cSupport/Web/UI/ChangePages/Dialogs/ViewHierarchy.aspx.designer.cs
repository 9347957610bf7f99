namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
	public partial class ViewHierarchy
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.ScriptManager uxScriptManager;

		protected global::Telerik.Web.UI.RadTreeView uxTreeView_Hierarchy;
	}
}
