<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.UseTemplate" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Use Template</title>

</head>
<body>
<form id="frmUseTemplate" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="uxLabel_Title" runat="server" />
<asp:DataGrid ID="dgTemplates" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn HeaderText="Name" SortExpression="NAME ASC"><ItemTemplate><asp:LinkButton ID="uxLinkButton_SelectTemplate" runat="server" CommandName="SelectTemplate" CommandArgument='<%# Eval("ID") %>' Text='<%# Eval("NAME") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="AUTO_CLOSE_DISPLAY" HeaderText="Auto Close" SortExpression="AUTO_CLOSE_DISPLAY ASC" />
<asp:BoundColumn DataField="TYPE" HeaderText="Type" SortExpression="TYPE ASC" />
</Columns>
</asp:DataGrid>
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
<input type="hidden" id="txtPurchaseNumber" runat="server" />
<input type="hidden" id="txtCategoriesEnabled" runat="server" />
</form>
</body>
</html>
