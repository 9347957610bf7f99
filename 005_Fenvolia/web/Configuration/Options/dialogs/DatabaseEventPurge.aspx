<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.DatabaseEventPurge" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Database Event Purge</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtAutoPurge" runat="server" />
<asp:HyperLink ID="clearAllMessages" runat="server" Text="Clear All Messages" NavigateUrl="javascript:__doPostBack('purge','')" />
<asp:LinkButton ID="purge" runat="server" OnClick="purge_Click" Text="Purge" style="display:none" />
</form>
</body>
</html>
