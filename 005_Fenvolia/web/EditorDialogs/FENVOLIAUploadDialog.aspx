<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.EditorDialogs.FENVOLIAUploadDialog" AutoEventWireup="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>FENVOLIAUpload Dialog</title>
<script type="text/javascript" src="../Common/script/cSupport.js"></script>
<script type="text/javascript">
// Opened with mode=folder (a new folder) or mode=image (an image, the default) and the folder it goes in.
window.addEventListener('load', function () {
	var query = function (name) { var m = new RegExp('[?&]' + name + '=([^&#]*)').exec(window.location.search); return m ? decodeURIComponent(m[1]) : ''; };
	var element = function (id) { return document.querySelector('[id$="' + id + '"]'); };
	var folder = element('uxHiddenField_SelectedFolder');
	if (!folder.value) { folder.value = query('folder'); }
	var panel = element(query('mode') == 'folder' ? 'uxPanel_Image' : 'uxPanel_Folder');
	if (panel) { panel.style.display = 'none'; }
});
</script>
</head>
<body>
<form id="form1" runat="server">
<telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
<telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
<asp:Panel ID="uxPanel_Image" runat="server">
Image: <telerik:RadUpload ID="RadUpload1" runat="server" /><br />
<input type="checkbox" id="uxCheckbox_Overwrite" runat="server" /> Overwrite an image of the same name<br />
<asp:Button ID="uxButton_Submit" runat="server" Text="Submit" />
</asp:Panel>
<input type="hidden" id="hiddenField" runat="server" />
<asp:Label ID="ScriptLabel" runat="server" />
<asp:Panel ID="uxPanel_Folder" runat="server">
Folder name: <asp:TextBox ID="uxTextBox_FolderName" runat="server" /><br />
<asp:Button ID="uxButton_OK" runat="server" Text="OK" />
</asp:Panel>
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClientClick="window.close(); return false;" />
<asp:HiddenField ID="uxHiddenField_SelectedFolder" runat="server" />
</form>
</body>
</html>
