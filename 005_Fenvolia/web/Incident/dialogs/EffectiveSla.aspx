<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.EffectiveSla" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Effective Sla</title>

</head>
<body>
<form id="frmEffectiveSLA" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Literal ID="ltlWindowTitle" runat="server" />
<asp:Literal ID="ltlDialogTitle" runat="server" />
<asp:Label ID="lblFiltered" runat="server" Text="Filtered" />
<asp:Label ID="numberLbl" runat="server" Text="Number:" />
<asp:Table ID="hoursOfOpTable" runat="server" />
<div id="divHistoryViewer" runat="server" visible="false"><uc:HistoryViewer ID="uxHistoryViewer" runat="server" /></div>
<asp:UpdatePanel ID="updatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="slaName" runat="server" />
<table><tr id="uxtr_ViewSelection" runat="server"><td>
<asp:RadioButtonList ID="rblSelection" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="SelectionChanged"><asp:ListItem Value="Summary" Selected="True">Summary</asp:ListItem><asp:ListItem Value="History">History</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<asp:HyperLink ID="linkHoursOfOp" runat="server" Text="Hours Of Operation" />
<asp:HyperLink ID="linkPrint" runat="server" Text="Print" />
<asp:Table ID="tblSummaryHeader" runat="server" />
<iframe id="idViewFrame" runat="server" frameborder="0"></iframe>
<asp:Table ID="tblSummary" runat="server" />
<div id="div1" runat="server"></div>
</form>
</body>
</html>
