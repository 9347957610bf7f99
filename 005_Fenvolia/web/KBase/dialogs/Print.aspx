<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.KBasePages.Dialogs.Print" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlTimeZone" runat="server" />
<a id="idPrintButton" runat="server" href="javascript:window.print();">Print</a>
</form>
</body>
</html>
