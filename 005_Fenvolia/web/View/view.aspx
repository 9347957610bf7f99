<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.QueryViewer" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/Viewer.ascx" TagPrefix="uc" TagName="Viewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:Panel ID="uxPanel_Content" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Viewer" runat="server"><ContentTemplate>
<uc:Viewer ID="uxQueryEngine_Viewer" runat="server" />
</ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_NotificationBar" runat="server"></div></asp:Panel>
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
