<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.DeleteIncident" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Incident</title>

</head>
<body>
<form id="frmDeleteIncident" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table><tr id="trDeleteChildren" runat="server" visible="false"><td><asp:Literal ID="ltlDeleteChildren" runat="server" /><br /><br />
<asp:Button ID="btnDeleteEntryAndChildren" runat="server" OnClick="btnDeleteEntryAndChildren_Click" Text="Yes" />
<asp:Button ID="btnDeleteEntryOnly" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="No" /></td></tr></table>
<table><tr id="trDeleteScheduledTickets" runat="server" visible="false"><td><asp:Literal ID="ltlScheduledTickets" runat="server" /><br /><br />
<asp:Button ID="btnDeleteScheduledChildren" runat="server" OnClick="btnDeleteScheduledChildren_Click" Text="Yes" />
<asp:Button ID="btnDeleteScheduleOnly" runat="server" OnClick="btnDeleteScheduleOnly_Click" Text="No" />
<asp:Button ID="btnCancelDeleteSchedule" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<table><tr id="trDeleteSourceIncidents" runat="server" visible="false"><td><asp:Literal ID="ltlSourceIncidents" runat="server" /><br /><br />
<asp:Button ID="btnDeleteSourceIncidents" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="OK" />
<asp:Button ID="btnCancelDeleteSource" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
</form>
</body>
</html>
