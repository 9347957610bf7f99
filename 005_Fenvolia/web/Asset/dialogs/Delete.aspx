<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.Delete" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:CheckBox ID="chkApplyToAll" runat="server" Text="Apply To All" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
<asp:Label ID="lblConfirmDelete" runat="server" />
<asp:Button ID="btnConfirmDelete" runat="server" Text="Confirm Delete" />
<table><tr id="trConfirmDelete" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlRemoveFromAsset" runat="server" />
<asp:Button ID="btnRemoveFromAsset" runat="server" Text="Remove From Asset" />
<asp:Button ID="btnSkipEntry" runat="server" Text="Skip Entry" />
<table><tr id="trRemoveFromAsset" runat="server"><td></td></tr></table>
</form>
</body>
</html>
