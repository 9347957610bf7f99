<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SupportRepresentatives.Dashboards" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Dashboards" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/SupportRepresentatives/DashboardsPage.ascx" TagPrefix="uc" TagName="DashboardsPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:DashboardsPage ID="DashboardsPage" runat="server" />
</asp:Content>
