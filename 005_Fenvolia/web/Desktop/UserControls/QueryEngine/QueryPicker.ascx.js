// The view picker (QueryPicker.ascx.cs adds this file): the tree of views in its combo box. These
// handlers serve a picker with no PortalId (the dashboard's view tab, the designers); one with a
// PortalId gets its own from QueryPicker.RenderJavascript. A folder opens or closes; a view goes
// into the combo's text and the picker's uxHiddenField_SelectedQuery, and the list closes.

// The picker's combo box (its id ends in uxRadComboBox_Queries) around the tree's element.
function queryPickerComboBox(element) {
	while (element && !/uxRadComboBox_Queries$/.test(element.id || '')) { element = element.parentNode; }
	return element ? $find(element.id) : null;
}

function queryNodeClicking(sender, args) {
	var comboBox = queryPickerComboBox(sender.get_element()), node = args.get_node();
	if (node.get_category() != null) {
		node.set_expanded(!node.get_expanded());
		args.set_cancel(true);
		return;
	}
	var field = document.getElementById(comboBox.get_id().replace(/uxRadComboBox_Queries$/, 'uxHiddenField_SelectedQuery'));
	if (field.value == node.get_value()) {
		args.set_cancel(true);
		return;
	}
	comboBox.set_text(node.get_text());
	field.value = node.get_value();
	comboBox.hideDropDown();
}

// A click inside the list (its element is the combo's id + "_DropDown") keeps it open.
function queryClientDropDownClosing(sender, args) {
	var target = args.get_domEvent() ? args.get_domEvent().target : null;
	while (target) {
		if (target.id == sender.get_id() + '_DropDown') { args.set_cancel(true); return; }
		target = target.parentNode;
	}
}
