<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.dialogs.AdHocApprovals" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Ad Hoc Approvals</title>

</head>
<body>
<form id="AdHocApprovalsForm" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:ListBox ID="uxListBox_AdHocApprovalCycles" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_CreateNewCycle" runat="server">
<asp:CheckBox ID="uxCheckBox_CreateNewCycle" runat="server" Text="Create New Cycle" />
</asp:PlaceHolder>
<asp:Button ID="uxButton_InitiateApproval" runat="server" OnClick="uxButton_InitiateApproval_Click" Text="Initiate Approval" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:Label ID="uxLabel_WorkItemType" runat="server" />
<asp:Label ID="uxLabel_Associated" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCycleIdentifier" runat="server" />
</form>
</body>
</html>
