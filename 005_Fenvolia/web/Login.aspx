<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Login" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Login</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="StatusMessage" runat="server" />
<asp:TextBox ID="Username" runat="server" />
<asp:TextBox ID="Password" runat="server" TextMode="Password" />
<asp:Button ID="btnLogin" runat="server" Text="Login" />
<table id="tblLogin" runat="server"></table>
<table id="tblExpiredLicense" runat="server"></table>
</form>
</body>
</html>
