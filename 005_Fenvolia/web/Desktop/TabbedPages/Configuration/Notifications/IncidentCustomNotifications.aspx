<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Notifications.IncidentCustomNotifications" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Incident Custom Notifications" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Notifications/CustomNotifications.ascx" TagPrefix="uc" TagName="CustomNotifications" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomNotifications ID="CustomNotificationTreePage" runat="server" />
</asp:Content>
