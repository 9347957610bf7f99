<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Notifications.ProblemCustomNotifications" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Problem Custom Notifications" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Notifications/CustomNotifications.ascx" TagPrefix="uc" TagName="CustomNotifications" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomNotifications ID="CustomNotificationTreePage" runat="server" />
</asp:Content>
