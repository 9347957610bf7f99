<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.HelpPages.AboutPage" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>About Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlVersion" runat="server" />
</form>
</body>
</html>
