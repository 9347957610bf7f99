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
<asp:Label ID="lblError" runat="server" />
<asp:Button ID="okButton" runat="server" Text="ok Button" />
<asp:Label ID="lblContactAdmin" runat="server" />
<cs:Section ID="errorSection" runat="server" />
</form>
</body>
</html>
