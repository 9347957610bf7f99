<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.EndUserDesktopNewStyle" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="End User Desktop New Style" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx" TagPrefix="uc" TagName="EndUserDesktopDesign" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:EndUserDesktopDesign ID="uxEndUserDesktopPage" runat="server" />
</asp:Content>
