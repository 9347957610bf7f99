// The configuration item's save dialog (Save.ascx.cs adds this file), as the other save dialogs:
// it shows again with the box of its page to finish, the reason for the status change or the work
// history note.
function setSaveDialogFocus() {
	for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_SaveConfigurationItem$/.test(id)) { FenvoliaDialog.open(id); } }
	var note = document.querySelector('[id$="uxTextBox_StatusChangedReason"], [id$="uxTextBox_WorkHistoryEntry"]');
	if (note) { note.focus(); }
}
