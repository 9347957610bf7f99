<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.Groups" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Groups" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Groups.ascx" TagPrefix="uc" TagName="Groups" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:Groups ID="uxGroup" runat="server" GroupType="Customer" />
</asp:Content>
