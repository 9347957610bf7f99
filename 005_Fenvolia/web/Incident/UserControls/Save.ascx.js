// The incident's save dialog (Save.ascx.cs adds this file). After the server turned the save back
// (no time worked), the dialog shows again with the work history note to finish.
function setSaveDialogFocus() {
	for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_SaveIncident$/.test(id)) { FenvoliaDialog.open(id); } }
	var note = document.querySelector('[id$="txtWorkHistoryComment"]');
	if (note) { note.focus(); }
}
