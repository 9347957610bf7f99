// The licence's active sessions (Sessions.ascx.cs adds this file): Delete ends the sessions whose
// box is ticked, once confirmed, through the control's btnPerformDelete.
function deleteSessions() {
	var boxes = document.querySelectorAll('input[type=checkbox][id*="uxCheckBox_RowSelector"]'), ticked = 0;
	for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { ticked++; } }
	if (ticked == 0) { alert('Select at least one session to delete.'); return; }
	if (confirm('Delete the selected sessions? Their reps will have to log in again.')) { document.querySelector('[id$="btnPerformDelete"]').click(); }
}
