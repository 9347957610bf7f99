namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Administration
{
	public partial class EmailProcessingInboxViewer
	{
		protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_InboxMessages;
		protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_InboxMessages;
		protected global::System.Web.UI.WebControls.Button uxButton_Close;
	}
}
