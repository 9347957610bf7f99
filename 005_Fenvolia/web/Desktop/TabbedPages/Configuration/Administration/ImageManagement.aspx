<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.ImageManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Image Management" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<script type="text/javascript">
// The folder or image selected in the tree (the root, 1, when none is).
function selectedImageNode() {
	var s = document.querySelector('[id$="uxTreeView_ImageDirectories"] span.rtSelected');
	return s ? s.getAttribute('data-value') : '1';
}
function imageNodeClicking(sender, args) {
	document.querySelector('[id$="uxHiddenField_SelectedNode"]').value = args.get_node().get_value();
}
// Add Folder and Insert Image open the upload dialog on the selected folder; it calls RefreshTreeView when done.
function openImageDialog(mode) {
	window.open(cSupportRoot + 'EditorDialogs/FENVOLIAUploadDialog.aspx?mode=' + mode + '&folder=' + selectedImageNode(), 'imageDialog', 'width=420,height=200,resizable=yes');
	return false;
}
function RefreshTreeView() {
	document.querySelector('[id$="uxHiddenField_SelectedNode"]').value = selectedImageNode();
	document.querySelector('[id$="uxButton_UpdateTree"]').click();
}
// Edit opens the folder's group access; Rename edits the selected node's name in the tree.
function editImageFolder() {
	document.location.href = 'ImageManagementDetails.aspx?menuid=imageManagement&identifier=' + selectedImageNode();
	return false;
}
function renameImageNode() {
	var s = document.querySelector('[id$="uxTreeView_ImageDirectories"] span.rtSelected');
	if (s) { s.dispatchEvent(new MouseEvent('dblclick', { bubbles: true })); }
	return false;
}
</script>
<asp:UpdatePanel ID="uxPanel_TreeView" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddFolder" runat="server" Text="Add Folder" OnClientClick="return openImageDialog('folder');" />
<asp:Label ID="uxLabel_AddInsertSpacer" runat="server" Text=" | " />
<asp:LinkButton ID="uxLinkButton_InsertImage" runat="server" Text="Insert Image" OnClientClick="return openImageDialog('image');" />
<asp:Label ID="uxLabel_InsertEditSpacer" runat="server" Text=" | " />
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" Text="Edit" OnClientClick="return editImageFolder();" />
<asp:Label ID="uxLabel_RenameSpacer" runat="server" Text=" | " />
<asp:LinkButton ID="uxLinkButton_Rename" runat="server" Text="Rename" OnClientClick="return renameImageNode();" />
<asp:Label ID="uxLabel_DeleteSpacer" runat="server" Text=" | " />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" OnClientClick="return confirm('Delete the selected item?');" />
<telerik:RadTreeView ID="uxTreeView_ImageDirectories" runat="server" EnableDragAndDrop="true" AllowNodeEditing="true" OnClientNodeClicking="imageNodeClicking" OnNodeClick="uxTreeView_ImageDirectories_NodeClick" OnNodeDrop="uxTreeView_ImageDirectories_NodeDrop" OnNodeEdit="uxTreeView_ImageDirectories_NodeEdit" />
<asp:Button ID="uxButton_UpdateTree" runat="server" OnClick="uxButton_UpdateTree_Click" Text="Update Tree" style="display: none" />
<asp:HiddenField ID="uxHiddenField_SelectedNode" runat="server" />
<telerik:RadWindow ID="uxRadWindow_InsertImage" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ImageDirectoryDetails" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_GroupAccess" runat="server">
<asp:Label ID="uxLabel_GroupAccessFolder" runat="server" Text="Folder: " />
<asp:Label ID="uxLabel_GroupAccessFolderValue" runat="server" /><br />
Available to end users: <asp:Label ID="uxLabel_AvailableToEud" runat="server" /><br />
Groups with access:
<asp:Repeater ID="uxRepeter_GroupAccess" runat="server"><HeaderTemplate><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Name") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
</asp:Panel>
<asp:Panel ID="uxPanel_ImagePreview" runat="server">
<asp:Label ID="uxLabel_ImagePreviewImageName" runat="server" /><br />
<asp:Image ID="uxImage_Preview" runat="server" />
</asp:Panel>
</asp:Content>
