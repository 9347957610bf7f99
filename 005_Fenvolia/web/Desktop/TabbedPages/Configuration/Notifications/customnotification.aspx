<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Notifications.CustomNotification" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Notification" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Notifications/CustomNotification.ascx" TagPrefix="uc" TagName="CustomNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomNotification ID="CustomNotificationPage" runat="server" />
</asp:Content>
