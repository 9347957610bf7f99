<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.RssViewer" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Rss Viewer</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxpn_RssFrame" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_Content" runat="server">
<asp:Panel ID="uxPanelMessage" runat="server">
<asp:Label ID="uxLabel_Error" runat="server" />
</asp:Panel>
<fw:FenvoliaGridView ID="uxgv_RssFeed" DataSourceID="uxods_RssFeed" AllowPaging="true" runat="server" OnDataBound="uxgv_RssFeed_DataBound" />
<asp:ObjectDataSource ID="uxods_RssFeed" TypeName="Fenvolia.Desktop.ComponentPages.RssViewer" SelectMethod="uxgv_RssFeed_SelectMethod" SelectCountMethod="uxgv_RssFeed_SelectCount" EnablePaging="true" runat="server" OnSelected="uxods_RssFeed_Selected" OnSelecting="uxods_RssFeed_Selecting" /></asp:Panel>
</ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
