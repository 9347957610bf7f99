<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.ReportViewer" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Report Viewer</title>
<script type="text/javascript">
// The report tree of the configuration: a folder opens or closes, a report is chosen (its path
// goes to uxHidden_ReportPath, which Oks saves, and its name to the combo's text).
function reportTreeNodeClicking(sender, args) {
    var node = args.get_node();
    if (node.get_category() == 'Folder') {
        node.set_expanded(!node.get_expanded());
    } else {
        document.getElementById('uxHidden_ReportPath').value = node.get_value();
        document.getElementById('uxRadComboBox_Queries_Input').value = node.get_text();
    }
    args.set_cancel(true);
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:Button ID="uxButton_Configuration" runat="server" Text="Configuration" OnClick="uxImage_Configuration_Click" style="display:none" />
<asp:Panel ID="uxPanel_MainContent" runat="server">
<asp:LinkButton ID="uxlbtn_Parameters" runat="server" OnClick="uxlbtn_Parameters_Click" Text="Parameters" />
<asp:Panel ID="uxpn_ReportViewer" runat="server">
<asp:Panel ID="uxPanelMessage" runat="server"><asp:Label ID="uxLabel_Error" runat="server" /></asp:Panel>
<rsweb:ReportViewer ID="ReportViewer1" runat="server" />
</asp:Panel>
<asp:Panel ID="uxpn_Parameters" runat="server">
<asp:Label ID="uxChooseParamsLabel" runat="server" />
<asp:PlaceHolder ID="uxParametersHolder" runat="server" />
<asp:Button ID="uxbtn_ParametersOk" runat="server" OnClick="uxbtn_ParametersOk_Click" Text="OK" />
<asp:Button ID="uxbtn_ParametersCancel" runat="server" OnClick="uxbtn_ParametersCancel_Click" Text="Cancel" />
</asp:Panel>
</asp:Panel>
<asp:Panel ID="uxpn_Reports" runat="server" Visible="false">
<asp:Label ID="uxLabel_Report" runat="server" Text="Report:" />
<telerik:RadComboBox ID="uxRadComboBox_Queries" runat="server" Width="250px"><Items><telerik:RadComboBoxItem Text="" Selected="true"><ItemTemplate><telerik:RadTreeView ID="uxRadTreeView_Reports" runat="server" OnClientNodeClicking="reportTreeNodeClicking" /></ItemTemplate></telerik:RadComboBoxItem></Items></telerik:RadComboBox>
<asp:Label ID="uxLabel_Height" runat="server" Text="Height:" />
<asp:DropDownList ID="uxddl_NewComponentHeight" runat="server"><asp:ListItem Value="1" Selected="True">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabelWidth" runat="server" Text="Width:" />
<asp:DropDownList ID="uxDropDownList_Width" runat="server" />
<asp:Label ID="uxLabelName" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBoxName" runat="server" />
<asp:Label ID="uxLabel_NewComponentRefresh" runat="server" Text="Refresh:" />
<asp:TextBox ID="uxtb_NewComponentRefresh" runat="server" />
<asp:Label ID="uxLabel_Min" runat="server" Text="Minutes" />
<asp:Button ID="uxbtn_Oks" runat="server" OnClick="uxbtn_Oks_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<input type="hidden" id="uxHidden_ReportPath" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
</form>
</body>
</html>
