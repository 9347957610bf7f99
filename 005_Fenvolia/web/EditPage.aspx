<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.EditPage" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
</form>
</body>
</html>
