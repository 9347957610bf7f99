<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.Design" MasterPageFile="~/Desktop/Dock.Master" Title="Design" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/Designer.ascx" TagPrefix="uc" TagName="Designer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:Designer ID="uxQueryDesigner" runat="server" />
<asp:Panel ID="uxPanel_AccessDenied" runat="server" Visible="false">You do not have access to design views.</asp:Panel>
</asp:Content>
