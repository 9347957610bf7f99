<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.SendEmailPrompt" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Send Email Prompt</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtFrom" runat="server" />
<asp:TextBox ID="txtSubject" runat="server" />
</form>
</body>
</html>
