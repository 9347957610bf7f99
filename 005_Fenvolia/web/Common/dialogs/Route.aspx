<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.Route" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Route</title>

</head>
<body id="routePageBody" runat="server">
<form id="frmRoute" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Panel ID="pnlSelectMethod" runat="server" />
<asp:Label ID="lblMethod" runat="server" />
<asp:ListBox ID="lstRouteMethods" runat="server" />
<asp:Panel ID="pnlSelectKey" runat="server" />
<asp:Label ID="lblKey" runat="server" />
<asp:ListBox ID="lstKeys" runat="server" />
<asp:Panel ID="pnlConfirmLoadBalancedChoice" runat="server" />
<asp:Label ID="lblChosenRep" runat="server" />
<table><tr id="trRepDetails" runat="server"><td></td></tr></table>
<asp:Label ID="lblRepName" runat="server" />
<asp:Label ID="lblRepFNameValue" runat="server" />
<asp:Label ID="lblRepLNameValue" runat="server" />
<asp:Label ID="lblRepGroup" runat="server" />
<asp:Label ID="lblRepGroupValue" runat="server" />
<asp:PlaceHolder ID="phRepSkillLevel" runat="server" />
<asp:Label ID="lblRepSkillLevel" runat="server" />
<asp:Literal ID="ltlRepSkillLevel" runat="server" />
<asp:Panel ID="pnlSelectName" runat="server" />
<asp:Label ID="lblName" runat="server" />
<div id="ifraSelectName" runat="server"></div>
<asp:Panel ID="pnlRouteComments" runat="server" />
<asp:Label ID="lblRouteComments" runat="server" />
<textarea id="txtRoutingComment" runat="server"></textarea>
<asp:Panel ID="pnlUnroutableIncidents" runat="server" />
<asp:Label ID="Label1" runat="server" />
<fw:FenvoliaDataGrid ID="dg_UnroutableIncidents" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<input type="button" id="btnBack" runat="server" value="Back" />
<input type="button" id="btnNext" runat="server" value="Next" />
<input type="button" id="btnOK" runat="server" value="OK" />
<input type="button" id="btnFinish" runat="server" value="Finish" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<input type="button" id="btnCommentCancel" runat="server" value="Comment Cancel" />
<input type="hidden" id="txtCurScreen" runat="server" />
<input type="hidden" id="txtRoutingMethod" runat="server" />
<input type="hidden" id="txtSelectedAssigneeID" runat="server" />
<input type="hidden" id="txtSelectedAssigneeGroupID" runat="server" />
<input type="hidden" id="txtClearLoadBalRouteHistory" runat="server" />
<input type="hidden" id="txtTakeRoutingComments" runat="server" />
<input type="hidden" id="txtCurrentRepID" runat="server" />
<input type="button" id="btnShowRoutingComments" runat="server" value="Show Routing Comments" />
<input type="hidden" id="txtRouteKey" runat="server" />
<input type="hidden" id="txtFirstScreen" runat="server" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<input type="hidden" id="txtModule" runat="server" />
<asp:Button ID="uxButton_MultiRoute" runat="server" OnClick="uxButton_MultiRoute_Click" Text="Multi Route" />
<input type="hidden" id="txtUnroutableIncidentsExist" runat="server" value="False" />
</form>
</body>
</html>
