<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ProductPages.Dialogs.Delete" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="frmDelete" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table><tr id="Tr1" runat="server"><td></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_Delete" runat="server">
<asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected products?" />
<asp:Button ID="btnConfirmDelete" runat="server" OnClick="btnConfirmDelete_Click" Text="Confirm Delete" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Message" runat="server" Visible="false">
<asp:Literal ID="uxLiteral_Message" runat="server" />
</asp:PlaceHolder>
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
