<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.OpenInventoryScan" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Open Inventory Scan</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
</form>
</body>
</html>
