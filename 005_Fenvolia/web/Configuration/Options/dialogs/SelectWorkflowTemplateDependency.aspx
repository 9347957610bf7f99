<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectWorkflowTemplateDependency" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Workflow Template Dependency</title>
<script type="text/javascript">
// The template that the workflow template depends on: a row of the hierarchy
// (SelectWorkflowTemplateDependency.aspx.cs writes selectTemplate(id, 'name') on each that can be
// chosen) is marked chosen (clsSelected) and its id kept in txtSelectedTemplateID. OK hands it to
// the template's page, which posts the dependency in txtDependencyID and shows its name
// (txtDependencyDisplay, lblDependencyValue), and closes.
var selectedTemplateName = '';
function selectTemplate(id, name) {
	var cells = document.getElementById('tblHierarchy').getElementsByTagName('td');
	for (var i = 0; i < cells.length; i++) {
		if (cells[i].className == 'clsSelected') { cells[i].className = 'clsUnselected'; }
	}
	document.getElementById('template' + id).className = 'clsSelected';
	document.getElementById('txtSelectedTemplateID').value = id;
	selectedTemplateName = name;
}
function returnSelectedTemplate() {
	var id = document.getElementById('txtSelectedTemplateID').value, opener = window.opener;
	if (id && opener) {
		var values = { txtDependencyID: id, txtDependencyDisplay: selectedTemplateName };
		for (var field in values) {
			var el = opener.document.querySelector('[id$="' + field + '"]');
			if (el) { el.value = values[field]; }
		}
		var label = opener.document.querySelector('[id$="lblDependencyValue"]');
		if (label) { label.textContent = selectedTemplateName; }
	}
	window.close();
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="hidden" id="txtSelectedTemplateID" runat="server" />
<input type="button" id="btnCopyTemplate" runat="server" value="OK" onclick="returnSelectedTemplate()" />
<table id="tblHierarchy" runat="server"></table>
</form>
</body>
</html>
