<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.dialogs.ViewSLAStats" %>
<%@ Register Src="~/Common/userControls/SlaStatistics.ascx" TagPrefix="uc" TagName="SlaStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View SLAStats</title>

</head>
<body>
<form id="frmViewSLAStat" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Literal ID="ltlStatsUpdated" runat="server" />
<asp:Literal ID="ltlTimeAtEmergencyPriority" runat="server" />
<asp:Literal ID="ltlTimeAtHighPriority" runat="server" />
<asp:Literal ID="ltlTimeAtMediumPriority" runat="server" />
<asp:Literal ID="ltlTimeAtLowPriority" runat="server" />
<asp:Literal ID="ltlTimeInSuspendedStatus" runat="server" />
<asp:Literal ID="ltlTimeInOpenStatus" runat="server" />
<asp:Literal ID="ltlNumberOfRoutes" runat="server" />
<asp:Literal ID="ltlNumberOfEscalations" runat="server" />
<table id="SLAStatTable" runat="server"></table>
<table id="formTable" runat="server"></table>
<table><tr id="trTimeInOpenStatus" runat="server"><td></td></tr></table>
<table><tr id="trTimeInSuspendedStatus" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtEmergencyPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtHighPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtMediumPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtLowPriority" runat="server"><td></td></tr></table>
<uc:SlaStatistics ID="slaStats" runat="server" />
</form>
</body>
</html>
