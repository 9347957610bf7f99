<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.OpenMap" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Open Map</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="hidden" id="targetUrl" runat="server" />
</form>
</body>
</html>
