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
<asp:Panel ID="pnlSelectMethod" runat="server" Visible="false"><asp:Label ID="lblMethod" runat="server" Text="Route by:" />
<asp:ListBox ID="lstRouteMethods" runat="server" /></asp:Panel>
<asp:Panel ID="pnlSelectKey" runat="server" Visible="false"><asp:Label ID="lblKey" runat="server" />
<asp:ListBox ID="lstKeys" runat="server" /></asp:Panel>
<asp:Panel ID="pnlConfirmLoadBalancedChoice" runat="server" Visible="false"><asp:Label ID="lblChosenRep" runat="server" />
<table><tr id="trRepDetails" runat="server"><td><asp:Label ID="lblRepName" runat="server" Text="Name:" /> <asp:Label ID="lblRepFNameValue" runat="server" /> <asp:Label ID="lblRepLNameValue" runat="server" /><br />
<asp:Label ID="lblRepGroup" runat="server" Text="Group:" /> <asp:Label ID="lblRepGroupValue" runat="server" />
<asp:PlaceHolder ID="phRepSkillLevel" runat="server" Visible="false"><br /><asp:Label ID="lblRepSkillLevel" runat="server" Text="Skill Level:" /> <asp:Literal ID="ltlRepSkillLevel" runat="server" /></asp:PlaceHolder></td></tr></table></asp:Panel>
<asp:Panel ID="pnlSelectName" runat="server" Visible="false"><asp:Label ID="lblName" runat="server" Text="Choose the representative:" />
<iframe id="ifraSelectName" runat="server" frameborder="0" style="width:100%;height:300px;"></iframe></asp:Panel>
<asp:Panel ID="pnlRouteComments" runat="server" Visible="false"><asp:Label ID="lblRouteComments" runat="server" Text="Routing comments:" />
<textarea id="txtRoutingComment" runat="server" rows="6" cols="60"></textarea></asp:Panel>
<asp:Panel ID="pnlUnroutableIncidents" runat="server" Visible="false"><asp:Label ID="Label1" runat="server" />
<fw:FenvoliaDataGrid ID="dg_UnroutableIncidents" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" /></asp:Panel>
<input type="button" id="btnBack" runat="server" value="Back" OnServerClick="btnBack_Click" />
<input type="button" id="btnNext" runat="server" value="Next" OnServerClick="btnNext_Click" />
<input type="button" id="btnOK" runat="server" value="OK" onclick="routeWorkItem();" />
<input type="button" id="btnFinish" runat="server" value="Finish" onclick="routeWorkItem();" />
<input type="button" id="btnCancel" runat="server" value="Cancel" onclick="window.close();" />
<input type="button" id="btnCommentCancel" runat="server" value="Cancel" visible="false" onclick="window.close();" />
<input type="hidden" id="txtCurScreen" runat="server" value="0" />
<input type="hidden" id="txtRoutingMethod" runat="server" value="0" />
<input type="hidden" id="txtSelectedAssigneeID" runat="server" />
<input type="hidden" id="txtSelectedAssigneeGroupID" runat="server" />
<input type="hidden" id="txtClearLoadBalRouteHistory" runat="server" />
<input type="hidden" id="txtTakeRoutingComments" runat="server" />
<input type="hidden" id="txtCurrentRepID" runat="server" />
<input type="button" id="btnShowRoutingComments" runat="server" value="Show Routing Comments" style="display:none;" OnServerClick="btnShowRoutingComments_Click" />
<input type="hidden" id="txtRouteKey" runat="server" />
<input type="hidden" id="txtFirstScreen" runat="server" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<input type="hidden" id="txtModule" runat="server" />
<asp:Button ID="uxButton_MultiRoute" runat="server" OnClick="uxButton_MultiRoute_Click" Text="Multi Route" style="display:none;" />
<input type="hidden" id="txtUnroutableIncidentsExist" runat="server" value="False" />
</form>
</body>
</html>
