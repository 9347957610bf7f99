<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportOptions" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Export Options</title>
<script type="text/javascript">
// Hands the chosen format, record count and start page (-1: the viewer's current page) to the viewer
// that opened this dialog, as its Export button reads them (Viewer.uxButton_Export_Click).
function submitExportOptions() {
	var f = document.forms[0], option = 0, pageSize = parseInt(f.uxHiddenField_PageSize.value, 10);
	for (var i = 0; i < f.uxRadioButtonList_ExportOptions.length; i++) if (f.uxRadioButtonList_ExportOptions[i].checked) option = i;
	var from = parseInt(f.uxDropDownList_From.value, 10), to = parseInt(f.uxDropDownList_To.value, 10);
	var records = option == 0 ? f.uxHiddenField_RecordCount.value : option == 1 ? pageSize : (to - from + 1) * pageSize;
	var start = option == 0 ? 0 : option == 1 ? -1 : from - 1;
	var viewer = window.opener.document;
	function field(name) { return viewer.querySelector("[id$='" + name + "']"); }
	field("uxHiddenField_ExportOption_Format").value = f.uxDropDownList_ExportFormat.value;
	field("uxHiddenField_ExportOption_RecordCount").value = records;
	field("uxHiddenField_ExportOption_StartPageIndex").value = start;
	field("uxButton_Export").click();
	self.close();
	return false;
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:RadioButtonList ID="uxRadioButtonList_ExportOptions" runat="server" OnSelectedIndexChanged="uxRadioButtonList_ExportOptions_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">All records in view</asp:ListItem><asp:ListItem Value="1">Current page</asp:ListItem><asp:ListItem Value="2">Pages</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="uxDropDownList_From" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_From_SelectedIndexChanged" />
<asp:Label ID="uxLabel_To" runat="server" Text="To:" />
<asp:DropDownList ID="uxDropDownList_To" runat="server" />
<asp:DropDownList ID="uxDropDownList_ExportFormat" runat="server"><asp:ListItem Value="0" Text="Excel" /><asp:ListItem Value="1" Text="Word" /><asp:ListItem Value="2" Text="PDF" /><asp:ListItem Value="3" Text="CSV" /></asp:DropDownList>
<asp:Button ID="uxButton_Submit" runat="server" Text="Submit" OnClientClick="return submitExportOptions();" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClientClick="self.close(); return false;" />
<asp:HiddenField ID="uxHiddenField_PageSize" runat="server" />
<asp:HiddenField ID="uxHiddenField_RecordCount" runat="server" />
</form>
</body>
</html>
