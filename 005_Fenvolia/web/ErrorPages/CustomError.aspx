<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ErrorPages.CustomError" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Custom Error</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblError" runat="server" />
<asp:Literal ID="uxLiteral_Header" runat="server" />
<asp:Panel ID="uxPanel_BackButton" runat="server" Visible="false">
<asp:Button ID="uxButton_Back" runat="server" Text="Back" /></asp:Panel>
</form>
</body>
</html>
