<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.ViewHistoryNote" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View History Note</title>

</head>
<body>
<form id="frmViewHistoryNote" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Literal ID="ltlTitle" runat="server" />
<asp:Label ID="lblHistoryType" runat="server" />
<asp:Literal ID="ltlDateCreated" runat="server" />
<asp:Literal ID="ltlAuthor" runat="server" />
<div id="divHistoryNote" runat="server"></div>
<asp:Panel ID="uxPanel_TimeWorked" runat="server">
<asp:Literal ID="ltlTimeWorkedHr" runat="server" />
<asp:Literal ID="ltlTimeWorkedMin" runat="server" /></asp:Panel>
</form>
</body>
</html>
