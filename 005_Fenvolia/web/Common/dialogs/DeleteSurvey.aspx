<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.DeleteSurvey" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Survey</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblConfirmDelete" runat="server" />
<asp:Button ID="btnConfirmDelete" runat="server" Text="Confirm Delete" />
<table><tr id="trConfirmDelete" runat="server"><td></td></tr></table>
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
</form>
</body>
</html>
