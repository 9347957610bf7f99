<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.UrlViewer" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Url Viewer</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:Image ID="uxImage_Configuration" runat="server" />
<asp:UpdatePanel ID="uxpn_Url" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_Content" runat="server">
<asp:Panel ID="uxPanelMessage" runat="server">
<asp:Label ID="uxLabel_Error" runat="server" />
</asp:Panel>
<iframe id="uxif_UrlViewer" runat="server" frameborder="0" width="100%"></iframe></asp:Panel>
</ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
