<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.BlogReader" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Blog Reader</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="updatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanelMessage" runat="server">
<asp:Label ID="uxLabel_Error" runat="server" />
</asp:Panel>
<fw:FenvoliaGridView ID="uxgv_cSupportBlogFeed" DataSourceID="uxods_cSupportBlogFeed" AllowPaging="true" runat="server" OnDataBound="uxgv_cSupportBlogFeed_DataBound" />
<asp:ObjectDataSource ID="uxods_cSupportBlogFeed" TypeName="Fenvolia.Desktop.ComponentPages.BlogReader" SelectMethod="uxods_cSupportBlogFeed_SelectMethod" SelectCountMethod="uxods_cSupportBlogFeed_SelectCount" EnablePaging="true" runat="server" OnSelected="uxods_cSupportBlogFeed_Selected" OnSelecting="uxods_cSupportBlogFeed_Selecting" />
<asp:HiddenField ID="uxHiddenField_ItemGuid" runat="server" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
