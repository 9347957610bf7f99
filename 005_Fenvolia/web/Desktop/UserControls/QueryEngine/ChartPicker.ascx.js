// The chart picker (ChartPicker.ascx.cs adds this file): the tree of charts in its combo box. These
// handlers serve a picker with no PortalId (the alert designer); one with a PortalId gets its own
// from ChartPicker.RenderJavascript. A folder opens or closes; a chart goes into the combo's text
// and the picker's uxHiddenField_SelectedChart, and the list closes.

// The picker's combo box (its id ends in uxRadComboBox_Charts) around the tree's element.
function chartPickerComboBox(element) {
	while (element && !/uxRadComboBox_Charts$/.test(element.id || '')) { element = element.parentNode; }
	return element ? $find(element.id) : null;
}

function chartNodeClicking(sender, args) {
	var comboBox = chartPickerComboBox(sender.get_element()), node = args.get_node();
	if (node.get_category() != null) {
		node.set_expanded(!node.get_expanded());
		args.set_cancel(true);
		return;
	}
	var field = document.getElementById(comboBox.get_id().replace(/uxRadComboBox_Charts$/, 'uxHiddenField_SelectedChart'));
	if (field.value == node.get_value()) {
		args.set_cancel(true);
		return;
	}
	comboBox.set_text(node.get_text());
	field.value = node.get_value();
	comboBox.hideDropDown();
}

// A click inside the list (its element is the combo's id + "_DropDown") keeps it open.
function chartClientDropDownClosing(sender, args) {
	var target = args.get_domEvent() ? args.get_domEvent().target : null;
	while (target) {
		if (target.id == sender.get_id() + '_DropDown') { args.set_cancel(true); return; }
		target = target.parentNode;
	}
}
