// The purchase's save dialog (SavePurchase.ascx.cs adds this file). When the dialog moves on to the
// customer's note for review, it shows again with that note to finish.
function setSaveDialogFocus() {
	for (var id in FenvoliaDialog) { if (/dialogSavePurchase$/.test(id)) { FenvoliaDialog.open(id); } }
	var note = document.querySelector('[id$="txtCustomerHistoryComment"]');
	if (note) { note.focus(); }
}
