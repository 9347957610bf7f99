<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.SetAutoPurge" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Set Auto Purge</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtAutoPurge" runat="server" />
<input type="submit" value="Save" />
</form>
</body>
</html>
