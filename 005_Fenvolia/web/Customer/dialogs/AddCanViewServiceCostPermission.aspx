<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs.AddCanViewServiceCostPermission" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Add Can View Service Cost Permission</title>

</head>
<body>
<form id="frmAddCanViewServiceCostPermission" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table><tr id="Tr1" runat="server"><td></td></tr></table>
<asp:Label ID="lblConfirmAddPermission" runat="server" Text="OK to let the selected customers view service cost?" />
<asp:Button ID="btnConfirmAddPermission" runat="server" OnClick="btnConfirmAddPermission_Click" Text="Confirm Add Permission" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
