<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.Delete" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="frmDelete" runat="server">
<asp:ScriptManager ID="uxScript_Manager" runat="server" EnablePartialRendering="true" />
<table><tr id="trConfirmDelete" runat="server"><td></td></tr></table>
<asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected incidents?" />
<asp:Button ID="btnConfirmDelete" runat="server" OnClick="btnConfirmDelete_Click" Text="Confirm Delete" />
<table><tr id="trDeleteChildren" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlDeleteChildren" runat="server" />
<asp:Button ID="btnDeleteEntryAndChildren" runat="server" OnClick="btnDeleteEntryAndChildren_Click" Text="Delete Entry And Children" />
<asp:Button ID="btnDeleteEntryOnly" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="Delete Entry Only" />
<asp:CheckBox ID="chkApplyToAll" runat="server" Text="Apply To All" />
<table><tr id="trDeleteScheduledTickets" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlScheduledTickets" runat="server" />
<asp:Button ID="btnDeleteScheduledChildren" runat="server" OnClick="btnDeleteScheduledChildren_Click" Text="Delete Scheduled Children" />
<asp:Button ID="btnDeleteScheduleOnly" runat="server" OnClick="btnDeleteScheduleOnly_Click" Text="Delete Schedule Only" />
<asp:CheckBox ID="chkApplyToAllScheduled" runat="server" Text="Apply To All Scheduled" />
<table><tr id="trDeleteSourceIncidents" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlSourceIncidents" runat="server" />
<asp:Button ID="btnDeleteSourceIncidents" runat="server" Text="Delete Source Incidents" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
</form>
</body>
</html>
