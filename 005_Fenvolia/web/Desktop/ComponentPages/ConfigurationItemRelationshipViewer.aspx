<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.ConfigurationItemRelationshipViewer" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Configuration Item Relationship Viewer</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel_Viewer" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Content" runat="server">
<div id="uxDiv_NotificationBar" runat="server"></div>
<cs:ConfigurationItemRelationshipViewer ID="uxConfigurationItemRelationshipViewer" runat="server" OnSelectedConfigurationItemChanged="uxConfigurationItemRelationshipViewer_SelectedConfigurationItemChanged" />
</asp:Panel>
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
