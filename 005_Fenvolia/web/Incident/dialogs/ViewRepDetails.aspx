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
<asp:Label ID="lblEmail" runat="server" Text="Email:" />
<asp:Label ID="lblDisabledEmail" runat="server" Text="Email:" />
<asp:Literal ID="ltlEmail" runat="server" />
<asp:Label ID="lblPager" runat="server" Text="Pager:" />
<asp:Label ID="lblDisabledPager" runat="server" Text="Pager:" />
<asp:Literal ID="ltlPager" runat="server" />
<asp:Label ID="lblPhone" runat="server" Text="Phone:" />
<asp:Literal ID="ltlPhone" runat="server" />
<asp:Label ID="lblCellular" runat="server" Text="Cellular:" />
<asp:Literal ID="ltlCellular" runat="server" />
<asp:Label ID="lblFax" runat="server" Text="Fax:" />
<asp:Literal ID="ltlFax" runat="server" />
<asp:Label ID="lblLocation" runat="server" Text="Location:" />
<asp:Literal ID="ltlLocation" runat="server" />
<asp:Label ID="lblFirstRepToNotify" runat="server" Text="First Rep To Notify:" />
<asp:Literal ID="ltlFirstRepToNotify" runat="server" />
<asp:Label ID="lblSecRepToNotify" runat="server" Text="Second Rep To Notify:" />
<asp:Literal ID="ltlSecRepToNotify" runat="server" />
<asp:Label ID="lblGroups" runat="server" Text="Groups:" />
<asp:ListBox ID="lbGroups" runat="server" />
<table><tr id="trSkillsLabel" runat="server"><td></td></tr></table>
<asp:Label ID="lblSkills" runat="server" Text="Skills:" />
<table><tr id="trSkills" runat="server"><td></td></tr></table>
<asp:ListBox ID="lbSkills" runat="server" />
<asp:Label ID="lblSupportCenter" runat="server" Text="Support Center:" />
<asp:Literal ID="ltlSupportCenter" runat="server" />
<asp:Label ID="lblSupportCenterTimeZone" runat="server" Text="Support Center Time Zone:" />
<asp:Literal ID="ltlSupportCenterTimeZone" runat="server" />
<input type="button" id="btnOk" runat="server" value="Ok" />
<input type="hidden" id="txtRepEmailAddress" runat="server" />
<input type="hidden" id="txtRepPagerAddress" runat="server" />
</form>
</body>
</html>
