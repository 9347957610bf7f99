<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.DeleteIncident" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Incident</title>

</head>
<body>
<form id="frmDeleteIncident" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table><tr id="trDeleteChildren" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlDeleteChildren" runat="server" />
<asp:Button ID="btnDeleteEntryAndChildren" runat="server" OnClick="btnDeleteEntryAndChildren_Click" Text="Delete Entry And Children" />
<asp:Button ID="btnDeleteEntryOnly" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="Delete Entry Only" />
<table><tr id="trDeleteScheduledTickets" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlScheduledTickets" runat="server" />
<asp:Button ID="btnDeleteScheduledChildren" runat="server" OnClick="btnDeleteScheduledChildren_Click" Text="Delete Scheduled Children" />
<asp:Button ID="btnDeleteScheduleOnly" runat="server" OnClick="btnDeleteScheduleOnly_Click" Text="Delete Schedule Only" />
<table><tr id="trDeleteSourceIncidents" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlSourceIncidents" runat="server" />
<asp:Button ID="btnDeleteSourceIncidents" runat="server" Text="Delete Source Incidents" />
</form>
</body>
</html>
