<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications.ServiceContractCustomNotifications" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Contract Custom Notifications" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Notifications/CustomNotifications.ascx" TagPrefix="uc" TagName="CustomNotifications" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomNotifications ID="CustomNotificationTreePage" runat="server" />
</asp:Content>
