<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.EndUserDesktopNewStyle" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="End User Desktop New Style" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">

</asp:Content>
