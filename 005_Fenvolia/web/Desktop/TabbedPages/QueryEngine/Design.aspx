<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.Design" MasterPageFile="~/Desktop/Dock.Master" Title="Design" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Panel ID="uxPanel_AccessDenied" runat="server" />
</asp:Content>
