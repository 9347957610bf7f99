<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.SlaStatistics" %>
<asp:Literal ID="ltlNumberOfRoutes" runat="server" />
<asp:Literal ID="ltlNumberOfEscalations" runat="server" />
<asp:Literal ID="ltlTimeInOpenStatus" runat="server" />
<asp:Literal ID="ltlTimeInSuspendedStatus" runat="server" />
<asp:Literal ID="ltlTimeAtEmergencyPriority" runat="server" />
<asp:Literal ID="ltlTimeAtHighPriority" runat="server" />
<asp:Literal ID="ltlTimeAtMediumPriority" runat="server" />
<asp:Literal ID="ltlTimeAtLowPriority" runat="server" />
<table id="SLAStatTable" runat="server"></table>
<table><tr id="trTimeInOpenStatus" runat="server"><td></td></tr></table>
<table><tr id="trTimeInSuspendedStatus" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtEmergencyPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtHighPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtMediumPriority" runat="server"><td></td></tr></table>
<table><tr id="trTimeAtLowPriority" runat="server"><td></td></tr></table>
<table id="statusStatisticsTable" runat="server"></table>
<table id="repStatisticsTable" runat="server"></table>
<table><tr id="trRouteCount" runat="server"><td></td></tr></table>
<table><tr id="trEscalationCount" runat="server"><td></td></tr></table>
<table id="repStatistics" runat="server"></table>
