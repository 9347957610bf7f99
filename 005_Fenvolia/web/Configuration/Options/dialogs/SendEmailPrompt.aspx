<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.SendEmailPrompt" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Send Email Prompt</title>

<script type="text/javascript">
// OK hands the addressee, sender and subject to the event log message that opened the prompt
// and posts its Send Email.
function sendEmail() {
	var to = document.getElementById('txtTo').value, o = window.opener;
	if (!to) { alert('Enter the address to send the entry to.'); return; }
	if (o) {
		o.document.getElementById('txtEmailTo').value = to;
		o.document.getElementById('txtEmailFrom').value = document.getElementById('txtFrom').value;
		o.document.getElementById('txtEmailSubject').value = document.getElementById('txtSubject').value;
		o.__doPostBack('btnSendEmail', '');
	}
	window.close();
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table>
<tr><td>To</td><td><input type="text" id="txtTo" size="40" /></td></tr>
<tr><td>From</td><td><asp:TextBox ID="txtFrom" runat="server" Columns="40" /></td></tr>
<tr><td>Subject</td><td><asp:TextBox ID="txtSubject" runat="server" Columns="40" /></td></tr>
</table>
<input type="button" value="OK" onclick="sendEmail();" /> <input type="button" value="Cancel" onclick="window.close();" />
</form>
</body>
</html>
