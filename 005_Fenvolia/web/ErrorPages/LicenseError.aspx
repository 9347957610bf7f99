<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ErrorPages.LicenseError" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>License Error</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<h3>License Error</h3>
<p><asp:Label ID="lblError" runat="server" Text="The license for this system could not be validated." /></p>
<asp:Button ID="okButton" runat="server" Text="OK" Visible="false" />
<p><asp:Label ID="lblContactAdmin" runat="server" Text="Please contact your c.Support administrator." /></p>
<cs:Section ID="errorSection" runat="server" />
</form>
</body>
</html>
