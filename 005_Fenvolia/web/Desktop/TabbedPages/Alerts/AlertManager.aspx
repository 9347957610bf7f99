<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Alerts.AlertManager" MasterPageFile="~/Desktop/Dock.Master" Title="Alert Manager" %>
<%@ Register Src="~/Desktop/UserControls/Alerts/AlertViewer.ascx" TagPrefix="uc" TagName="AlertViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Body" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AlertViewer ID="uxAlertViewer" runat="server" />
</asp:Content>
