// The change's save dialog (Save.ascx.cs adds this file). After Continue has moved the dialog on
// from the work history note (to the customer's note, the child changes, the incidents and
// problems to close), the dialog shows again at that page, with the customer's note to finish.
function setSaveDialogFocus() {
	for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_SaveChange$/.test(id)) { FenvoliaDialog.open(id); } }
	var note = document.querySelector('[id$="uxTextBox_CustomerWorkHistoryEntry"]');
	if (note) { note.focus(); }
}
