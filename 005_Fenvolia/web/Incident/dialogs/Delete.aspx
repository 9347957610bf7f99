<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.Delete" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete</title>

</head>
<body>
<form id="frmDelete" runat="server">
<asp:ScriptManager ID="uxScript_Manager" runat="server" EnablePartialRendering="true" />
<table><tr id="trConfirmDelete" runat="server"><td><asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected incidents?" /><br /><br />
<asp:Button ID="btnConfirmDelete" runat="server" OnClick="btnConfirmDelete_Click" Text="OK" />
<asp:Button ID="btnCancelDelete" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<table><tr id="trDeleteChildren" runat="server" visible="false"><td><asp:Literal ID="ltlDeleteChildren" runat="server" /><br /><br />
<asp:Button ID="btnDeleteEntryAndChildren" runat="server" OnClick="btnDeleteEntryAndChildren_Click" Text="Yes" />
<asp:Button ID="btnDeleteEntryOnly" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="No" />
<asp:CheckBox ID="chkApplyToAll" runat="server" Text="Apply To All" /></td></tr></table>
<table><tr id="trDeleteScheduledTickets" runat="server" visible="false"><td><asp:Literal ID="ltlScheduledTickets" runat="server" /><br /><br />
<asp:Button ID="btnDeleteScheduledChildren" runat="server" OnClick="btnDeleteScheduledChildren_Click" Text="Yes" />
<asp:Button ID="btnDeleteScheduleOnly" runat="server" OnClick="btnDeleteScheduleOnly_Click" Text="No" />
<asp:Button ID="btnCancelDeleteSchedule" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" />
<asp:CheckBox ID="chkApplyToAllScheduled" runat="server" Text="Apply To All Scheduled" /></td></tr></table>
<table><tr id="trDeleteSourceIncidents" runat="server" visible="false"><td><asp:Literal ID="ltlSourceIncidents" runat="server" /><br /><br />
<asp:Button ID="btnDeleteSourceIncidents" runat="server" OnClick="btnDeleteEntryOnly_Click" Text="OK" />
<asp:Button ID="btnCancelDeleteSource" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
</form>
</body>
</html>
