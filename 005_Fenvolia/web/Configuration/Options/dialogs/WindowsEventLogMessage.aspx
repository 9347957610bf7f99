<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.WindowsEventLogMessage" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Windows Event Log Message</title>

<script type="text/javascript">
// Send Email asks for the addressee in SendEmailPrompt.aspx, whose OK fills the fields below and
// posts this page's Send Email.
function openSendEmailPrompt() {
	window.open('SendEmailPrompt.aspx?Subject=' + encodeURIComponent(document.title), 'winSendEmailPrompt', 'width=420,height=220,resizable=yes');
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtMessageBox" runat="server" TextMode="MultiLine" Rows="20" Columns="80" />
<input type="hidden" id="txtEmailTo" runat="server" />
<input type="hidden" id="txtEmailFrom" runat="server" />
<input type="hidden" id="txtEmailSubject" runat="server" />
<input type="button" id="btnSendEmail" runat="server" value="Send Email" onclick="openSendEmailPrompt(); return false;" />
</form>
</body>
</html>
