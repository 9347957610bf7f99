<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.DeleteWorkItem" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Delete Work Item</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table id="uxTable_DeleteSingleProblem" runat="server"></table>
<table><tr><td id="uxtd_Delete" runat="server"></td></tr></table>
<table><tr id="uxTableRow_DeleteConfirmation" runat="server" visible="false"><td><asp:Label ID="uxlbl_MultipleDelete" runat="server" /><br /><br />
<asp:Button ID="uxButton_ConfirmDelete" runat="server" OnClick="uxButton_ConfirmDelete_Click" Text="OK" />
<asp:Button ID="uxButton_DenyDelete" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<table><tr id="uxTableRow_DeleteChildChanges" runat="server" visible="false"><td><asp:Literal ID="uxLiteral_ChildChanges" runat="server" /><br /><br />
<asp:Button ID="uxButton_DeleteParentEntryAndChildren" runat="server" OnClick="uxButton_DeleteEntryAndChildren_Click" Text="Yes" />
<asp:Button ID="uxButton_DeleteParentEntryOnly" runat="server" OnClick="uxButton_DeleteParentEntryOnly_Click" Text="No" /></td></tr></table>
<table><tr id="trDeleteScheduledChanges" runat="server" visible="false"><td><asp:Literal ID="ltlScheduledChanges" runat="server" /><br /><br />
<asp:Button ID="btnDeleteScheduledChildren" runat="server" OnClick="btnDeleteScheduledChildren_Click" Text="Yes" />
<asp:Button ID="btnDeleteScheduleOnly" runat="server" OnClick="btnDeleteScheduleOnly_Click" Text="No" />
<asp:Button ID="btnCancelDeleteSchedule" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<table><tr id="uxTableRow_DeleteRelatedIncidents" runat="server" visible="false"><td><asp:Literal ID="uxLiteral_DeleteRelatedIncidents" runat="server" /><br /><br />
<asp:Button ID="uxButton_DeleteEntryAndRelated" runat="server" OnClick="uxButton_DeleteEntryAndRelated_Click" Text="Yes" />
<asp:Button ID="uxButton_DeleteEntryOnly" runat="server" OnClick="uxButton_DeleteEntryOnly_Click" Text="No" /></td></tr></table>
<table><tr id="trDeleteSourceIncidents" runat="server" visible="false"><td><asp:Literal ID="ltlSourceIncidents" runat="server" /><br /><br />
<asp:Button ID="btnDeleteSourceIncidents" runat="server" OnClick="uxButton_DeleteEntryOnly_Click" Text="OK" />
<asp:Button ID="btnCancelDeleteSource" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" /></td></tr></table>
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<asp:HiddenField ID="uxHiddenField_DeleteChildren" runat="server" />
</form>
</body>
</html>
