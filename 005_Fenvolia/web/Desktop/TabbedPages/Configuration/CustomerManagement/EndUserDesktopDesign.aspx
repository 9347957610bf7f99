<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.EndUserDesktopDesign" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="End User Desktop Design" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx" TagPrefix="uc" TagName="EndUserDesktopDesign" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:EndUserDesktopDesign ID="uxEndUserDesktopDesign" runat="server" />
</asp:Content>
