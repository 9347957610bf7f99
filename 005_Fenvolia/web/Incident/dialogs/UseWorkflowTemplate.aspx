<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.UseWorkflowTemplate" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Use Workflow Template</title>

</head>
<body>
<form id="frmUseWorkflowTemplate" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:DataGrid ID="dgTemplates" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCategoryID" runat="server" />
<input type="hidden" id="txtAssigneeID" runat="server" />
<input type="hidden" id="txtIssueDescription" runat="server" />
<input type="hidden" id="txtIssueResolution" runat="server" />
<input type="hidden" id="txtStatusLabel" runat="server" />
<input type="hidden" id="txtStatusType" runat="server" />
<input type="hidden" id="txtStatusIdentifier" runat="server" />
<input type="hidden" id="txtPriority" runat="server" />
<input type="hidden" id="txtAutoCloseEnabled" runat="server" />
<input type="hidden" id="txtAutoRecordTimeWorked" runat="server" />
<input type="hidden" id="txtTimeWorkedHours" runat="server" />
<input type="hidden" id="txtTimeWorkedMinutes" runat="server" />
<input type="hidden" id="txtAssigneeFullName" runat="server" />
<input type="hidden" id="txtAssigneeGroup" runat="server" />
<input type="hidden" id="txtAssigneeGroupID" runat="server" />
<input type="hidden" id="txtAssigneeMgr1" runat="server" />
<input type="hidden" id="txtAssigneeMgr2" runat="server" />
<input type="hidden" id="txtCategoryCombination" runat="server" />
<input type="hidden" id="txtFollowupDate" runat="server" />
<input type="hidden" id="txtIncidentNumber" runat="server" />
<input type="hidden" id="txtChangeNumber" runat="server" />
<input type="hidden" id="txtCategoriesEnabled" runat="server" />
</form>
</body>
</html>
