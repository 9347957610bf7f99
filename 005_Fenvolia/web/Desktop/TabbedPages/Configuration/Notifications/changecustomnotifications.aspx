<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Notifications.ChangeCustomNotifications" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Change Custom Notifications" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Notifications/CustomNotifications.ascx" TagPrefix="uc" TagName="CustomNotifications" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomNotifications ID="CustomNotificationTreePage" runat="server" />
</asp:Content>
