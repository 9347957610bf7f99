<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.PrintSla" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print Sla</title>

</head>
<body>
<form id="frmPrintIncident" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlTimeZone" runat="server" />
<asp:Literal ID="txtEffectiveSLA" runat="server" />
<table><tr><td id="tdNexEscalatin" runat="server"></td></tr></table>
<asp:Label ID="lblNextEscalation" runat="server" Text="Next Escalation:" />
<asp:Literal ID="ltlNextEscalationDate" runat="server" />
<asp:Literal ID="ltlNextEscalationEvent" runat="server" />
<cs:HistoryGrid ID="idSlaHistory" runat="server" />
<asp:Table ID="tblSummary" runat="server" />
<a id="idPrintButton" runat="server"></a>
</form>
</body>
</html>
