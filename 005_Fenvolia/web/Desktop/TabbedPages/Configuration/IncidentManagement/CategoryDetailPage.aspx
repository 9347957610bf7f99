<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.CategoryDetailPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Category Detail Page" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx" TagPrefix="uc" TagName="CategoryDetail" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CategoryDetail ID="CategoryDetail" runat="server" />
</asp:Content>
