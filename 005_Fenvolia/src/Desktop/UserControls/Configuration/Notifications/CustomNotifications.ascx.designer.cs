namespace Fenvolia.Desktop.UserControls.Configuration.Notifications
{

    public partial class CustomNotifications
    {
        protected System.Web.UI.UpdatePanel uxPanel_CustomNotifications;
        protected Telerik.Web.UI.RadTreeView uxTreeView_IncidentCustomNotifications;
        protected Telerik.Web.UI.RadTreeView uxTreeView_ChangeCustomNotifications;
        protected Telerik.Web.UI.RadTreeView uxTreeView_ProblemCustomNotifications;
        protected Telerik.Web.UI.RadTreeView uxTreeView_PurchaseCustomNotifications;
        protected Telerik.Web.UI.RadTreeView uxTreeView_ServiceContractCustomNotifications;
        protected System.Web.UI.UpdatePanel uxup_CustomNotificationsContent;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_All;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_New;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_CustomNotifications;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CustomNotifications;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomNotification;
        protected System.Web.UI.WebControls.Button uxButton_ClearGrid;
    }

}
