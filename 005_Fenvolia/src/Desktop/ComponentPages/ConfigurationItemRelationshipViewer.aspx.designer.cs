namespace Fenvolia.Desktop.ComponentPages
{
	public partial class ConfigurationItemRelationshipViewer
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.ScriptManager scriptManager;

		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Viewer;

		protected global::System.Web.UI.WebControls.Panel uxPanel_Content;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_NotificationBar;

		protected global::Fenvolia.cSupport.Web.UI.WebControls.ConfigurationItemRelationshipViewer uxConfigurationItemRelationshipViewer;

		protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;

		protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;

		protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;

		protected global::System.Web.UI.WebControls.Button uxButton_Configuration;
	}
}
