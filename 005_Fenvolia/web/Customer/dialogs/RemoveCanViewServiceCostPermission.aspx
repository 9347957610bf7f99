<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs.RemoveCanViewServiceCostPermission" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Remove Can View Service Cost Permission</title>

</head>
<body>
<form id="frmRemoveCanViewServiceCostPermission" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table><tr id="Tr1" runat="server"><td></td></tr></table>
<asp:Label ID="lblConfirmRemovePermission" runat="server" Text="OK to stop the selected customers viewing service cost?" />
<asp:Button ID="btnConfirmRemovePermission" runat="server" OnClick="btnConfirmRemovePermission_Click" Text="Confirm Remove Permission" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
