<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.EditWorkHistoryNote" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Work History Note</title>

</head>
<body>
<form id="frmEditHistoryNote" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Literal ID="ltlTitle" runat="server" />
<asp:Label ID="lblHistoryType" runat="server" />
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtHistoryNote" />
<table><tr id="trEditCustHistory" runat="server"><td></td></tr></table>
<asp:TextBox ID="txtHistoryNote" runat="server" />
<asp:Panel ID="pnlTimeWorked" runat="server">
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" />
</asp:Panel>
<table><tr id="uxTableRow_ApplyToServiceContract" runat="server"><td>
<asp:Label ID="uxLabel_ApplyToServiceContract" runat="server" Text="Apply To Service Contract:" />
<asp:CheckBox ID="uxCheckBox_ApplyToServiceContract" runat="server" Text="Apply To Service Contract" />
</td></tr></table>
<input type="button" id="btnUpdate" runat="server" value="Update" OnServerClick="btnUpdate_Click" />
<input type="button" id="btnDelete" runat="server" value="Delete" OnServerClick="btnDelete_Click" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<input type="hidden" id="txtHistoryType" runat="server" />
<input type="hidden" id="txtEntryID" runat="server" />
<input type="hidden" id="txtIncidentNumber" runat="server" />
</form>
</body>
</html>
