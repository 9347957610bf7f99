<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.Categories" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Categories" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/IncidentManagement/CategoriesTreeView.ascx" TagPrefix="uc" TagName="CategoriesTreeView" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CategoriesTreeView ID="CategoriesTreeView" runat="server" />
</asp:Content>
