namespace Fenvolia.cSupport.Web.Desktop.UserControls.Alerts
{
	public partial class AlertViewer
	{
		protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Dashboards;
		protected global::System.Web.UI.WebControls.Panel uxPanel_Add;
		protected global::System.Web.UI.WebControls.HyperLink uxHyperLink_AddAlert;
		protected global::System.Web.UI.WebControls.Panel uxPanel_Acknowledge;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AcknowledgeAlert;
		protected global::System.Web.UI.WebControls.Panel uxPanel_Reinstate;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ReinstateAlert;
		protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteAlert;
		protected global::System.Web.UI.WebControls.ImageButton uxImageButtonHelp;
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Alerts;
		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Alerts;
		protected global::System.Web.UI.WebControls.Panel uxPanel_ColorKey;
	}
}
