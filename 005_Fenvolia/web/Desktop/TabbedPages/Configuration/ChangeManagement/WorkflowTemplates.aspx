<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.WorkflowTemplates" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Workflow Templates" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<script type="text/javascript">
// The tree's selected item; Add, Insert, Edit and Delete need one.
function workflowField(id) { return document.querySelector('[id$="' + id + '"]'); }
function workflowSelectedNode() {
	var s = document.querySelector('[id$="uxTreeView_Hierarchy"] span.rtSelected');
	if (!s) { alert('Select an item of a workflow first.'); }
	return s;
}
// Add Existing and Insert Existing: the next item clicked is copied under (add) or above (insert) the selected one.
function workflowAddInsertExisting(mode) {
	var s = workflowSelectedNode();
	if (!s) { return false; }
	workflowField('uxHiddenField_AddInsertMode').value = mode;
	workflowField('uxHiddenField_PreviouslySelectedNode').value = s.getAttribute('data-value');
	workflowField('uxLabel_AddOrInsert').innerHTML = 'Click the item to ' + (mode == 'add' ? 'add under' : 'insert above') + ' "' + s.textContent + '".';
	workflowField('workflowAddInsertPrompt').style.display = '';
	return false;
}
function workflowCancelAddInsert() {
	workflowField('uxHiddenField_AddInsertMode').value = '';
	workflowField('workflowAddInsertPrompt').style.display = 'none';
	return false;
}
function workflowNodeClicking(sender, args) {
	workflowField('uxHiddenField_SelectedNode').value = args.get_node().get_value();
	if (workflowField('uxHiddenField_AddInsertMode').value) {
		args.set_cancel(true);
		workflowField('uxButton_AddInsert').click();
	}
}
// Delete asks whether an item with items under it goes with them or alone.
function workflowDelete() {
	var s = workflowSelectedNode();
	if (!s) { return false; }
	if (s.parentNode.getElementsByTagName('ul').length > 0) {
		workflowField('workflowDeleteChoice').style.display = '';
		return false;
	}
	return confirm('Delete "' + s.textContent + '"?');
}
window.addEventListener('load', function () { workflowField('uxHiddenField_AddInsertMode').value = ''; });
</script>
<asp:UpdatePanel ID="uxUpdatePanel_Tree" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_New" runat="server" OnClick="uxLinkButton_New_Click" Text="New" /> |
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClick="uxLinkButton_Add_Click" Text="Add" OnClientClick="if (!workflowSelectedNode()) return false;" /> |
<asp:LinkButton ID="uxLinkButton_AddExisting" runat="server" Text="Add Existing" OnClientClick="return workflowAddInsertExisting('add');" /> |
<asp:LinkButton ID="uxLinkButton_Insert" runat="server" OnClick="uxLinkButton_Insert_Click" Text="Insert" OnClientClick="if (!workflowSelectedNode()) return false;" /> |
<asp:LinkButton ID="uxLinkButton_InsertExisting" runat="server" Text="Insert Existing" OnClientClick="return workflowAddInsertExisting('insert');" /> |
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" OnClick="uxLinkButton_Edit_Click" Text="Edit" OnClientClick="if (!workflowSelectedNode()) return false;" /> |
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" OnClientClick="if (!workflowDelete()) return false;" />
<div id="workflowDeleteChoice" style="display: none">
The selected item has items under it.
<asp:Button ID="uxButton_DeleteNodeAndChildren" runat="server" OnClick="uxButton_DeleteNodeAndChildren_Click" Text="Delete Node And Children" />
<asp:Button ID="uxButton_DeleteSingleNode" runat="server" OnClick="uxButton_DeleteSingleNode_Click" Text="Delete Single Node" />
<asp:Button ID="uxButton_CancelDelete" runat="server" Text="Cancel Delete" OnClientClick="workflowField('workflowDeleteChoice').style.display = 'none'; return false;" />
</div>
<div id="workflowAddInsertPrompt" style="display: none">
<asp:Label ID="uxLabel_AddOrInsert" runat="server" />
<asp:LinkButton ID="uxLinkButton_CancelAddInsert" runat="server" Text="Cancel Add Insert" OnClientClick="return workflowCancelAddInsert();" />
</div>
<asp:HiddenField ID="uxHiddenField_AddInsertMode" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviouslySelectedNode" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedNode" runat="server" />
<asp:Button ID="uxButton_AddInsert" runat="server" OnClick="uxButton_AddInsert_Click" Text="Add Insert" style="display: none" />
<telerik:RadTreeView ID="uxTreeView_Hierarchy" runat="server" OnClientNodeClicking="workflowNodeClicking" />
</asp:Content>
