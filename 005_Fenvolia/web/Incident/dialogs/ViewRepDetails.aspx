<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.dialogs.ViewRepDetails" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Rep Details</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="lblRepName" runat="server" />
<asp:Label ID="lblEmail" runat="server" />
<asp:Label ID="lblDisabledEmail" runat="server" />
<asp:Literal ID="ltlEmail" runat="server" />
<asp:Label ID="lblPager" runat="server" />
<asp:Label ID="lblDisabledPager" runat="server" />
<asp:Literal ID="ltlPager" runat="server" />
<asp:Label ID="lblPhone" runat="server" />
<asp:Literal ID="ltlPhone" runat="server" />
<asp:Label ID="lblCellular" runat="server" />
<asp:Literal ID="ltlCellular" runat="server" />
<asp:Label ID="lblFax" runat="server" />
<asp:Literal ID="ltlFax" runat="server" />
<asp:Label ID="lblLocation" runat="server" />
<asp:Literal ID="ltlLocation" runat="server" />
<asp:Label ID="lblFirstRepToNotify" runat="server" />
<asp:Literal ID="ltlFirstRepToNotify" runat="server" />
<asp:Label ID="lblSecRepToNotify" runat="server" />
<asp:Literal ID="ltlSecRepToNotify" runat="server" />
<asp:Label ID="lblGroups" runat="server" />
<asp:ListBox ID="lbGroups" runat="server" />
<table><tr id="trSkillsLabel" runat="server"><td></td></tr></table>
<asp:Label ID="lblSkills" runat="server" />
<table><tr id="trSkills" runat="server"><td></td></tr></table>
<asp:ListBox ID="lbSkills" runat="server" />
<asp:Label ID="lblSupportCenter" runat="server" />
<asp:Literal ID="ltlSupportCenter" runat="server" />
<asp:Label ID="lblSupportCenterTimeZone" runat="server" />
<asp:Literal ID="ltlSupportCenterTimeZone" runat="server" />
<input type="button" id="btnOk" runat="server" value="Ok" />
<input type="hidden" id="txtRepEmailAddress" runat="server" />
<input type="hidden" id="txtRepPagerAddress" runat="server" />
</form>
</body>
</html>
