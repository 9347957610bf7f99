<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.PrintSoftwareLicense" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print Software License</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlTimeZone" runat="server" />
<a id="idPrintButton" runat="server"></a>
</form>
</body>
</html>
