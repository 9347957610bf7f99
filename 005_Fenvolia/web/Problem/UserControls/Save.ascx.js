// The problem's save dialog (Save.ascx.cs adds this file). After Continue has moved the dialog to
// the incidents to close, or the server has turned the save back (no resolution for them), the
// dialog shows again with the work history note to finish.
function setSaveDialogFocus() {
	for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_SaveProblem$/.test(id)) { FenvoliaDialog.open(id); } }
	var note = document.querySelector('[id$="txtWorkHistoryComment"]');
	if (note) { note.focus(); }
}
