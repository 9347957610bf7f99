<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.DesignCustom" MasterPageFile="~/Desktop/Dock.Master" Title="Design Custom" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Panel ID="uxPanel_AccessDenied" runat="server" />
</asp:Content>
