<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Reports.Explorer" MasterPageFile="~/Desktop/MasterPages/Site.Master" Title="Explorer" %>
<%@ Register Src="~/Desktop/UserControls/Reports/SQLReportMenu.ascx" TagPrefix="uc" TagName="SQLReportMenu" %>
<%@ Register Src="~/Desktop/UserControls/Reports/SQLReportList.ascx" TagPrefix="uc" TagName="SQLReportList" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:SQLReportMenu ID="SQLReportMenu" runat="server" />
<uc:SQLReportList ID="SQLReportList" runat="server" />
<asp:Panel ID="uxPanelMessage" runat="server" Visible="false">SQL Server Reporting Services is not turned on. An administrator turns it on in the global settings of the Configuration module.</asp:Panel>
</asp:Content>
