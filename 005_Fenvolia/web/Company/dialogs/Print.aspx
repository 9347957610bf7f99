<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs.Print" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<a id="idPrintButton" runat="server"></a>
</form>
</body>
</html>
