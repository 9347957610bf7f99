<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.Dialogs.EditWorkHistoryNote" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Work History Note</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlTitle" runat="server" />
<asp:Label ID="lblHistoryType" runat="server" />
<input type="button" id="btnUpdate" runat="server" value="Update" />
<input type="button" id="btnDelete" runat="server" value="Delete" />
<input type="hidden" id="txtHistoryType" runat="server" />
<input type="hidden" id="txtEntryID" runat="server" />
<input type="hidden" id="txtChangeNumber" runat="server" />
<input type="hidden" id="txtChangeIdentifier" runat="server" />
<asp:TextBox ID="txtHistoryNote" runat="server" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<asp:Panel ID="pnlTimeWorked" runat="server">
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" />
</asp:Panel>
<table><tr id="trEditCustHistory" runat="server"><td></td></tr></table>
</form>
</body>
</html>
