<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs.Delete" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected companies?" />
<asp:Button ID="btnConfirmDelete" runat="server" Text="Confirm Delete" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
