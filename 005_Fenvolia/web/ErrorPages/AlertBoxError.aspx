<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ErrorPages.AlertBoxError" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Alert Box Error</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<div id="uxMessage" runat="server"></div>
</form>
</body>
</html>
