<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.ExpandHistory" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Expand History</title>

</head>
<body>
<form id="frmExpandHistory" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:PlaceHolder ID="idShowCustHistory" runat="server" />
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxHistoryOptionsChkList_SelectedIndexChanged"><asp:ListItem Value="0">Correspondence History</asp:ListItem><asp:ListItem Value="1">Customer Work History</asp:ListItem><asp:ListItem Value="2">Rep Work History</asp:ListItem><asp:ListItem Value="3">Audit History</asp:ListItem><asp:ListItem Value="4">Approval History</asp:ListItem><asp:ListItem Value="5">SLA History</asp:ListItem></asp:CheckBoxList>
<input type="hidden" id="txtTicketNumber" runat="server" />
<input type="hidden" id="intHistoryOptions" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<input type="button" id="btnClose" runat="server" value="Close" />
</form>
</body>
</html>
