<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.DatabaseEventLogMessage" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Database Event Log Message</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtMessageBox" runat="server" />
<input type="hidden" id="txtEmailTo" runat="server" />
<input type="hidden" id="txtEmailFrom" runat="server" />
<input type="hidden" id="txtEmailSubject" runat="server" />
<input type="button" id="btnSendEmail" runat="server" value="Send Email" />
</form>
</body>
</html>
