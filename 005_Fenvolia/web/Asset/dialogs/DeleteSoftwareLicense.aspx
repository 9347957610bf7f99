<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.DeleteSoftwareLicense" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Software License</title>

</head>
<body>
<form id="frmDelete" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected software licenses?" />
<asp:Button ID="btnConfirmDelete" runat="server" Text="Confirm Delete" OnClick="btnConfirmDelete_Click" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
