<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.PrintAssetScan" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print Asset Scan</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<a id="idPrintButton" runat="server" href="javascript:window.print();">Print</a>
</form>
</body>
</html>
