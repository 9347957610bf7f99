// The configuration item type page (CIType.aspx.cs adds this file): Add Relationship, Add Status
// and Add Icon open their dialogs, whose Add and Save post the page back; the icon dialog's Cancel
// closes it; the page's Cancel (not the tab menu's customer picker's) goes back to the types.
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function opens(link, dialog) {
		var a = el(link), d = el(dialog);
		if (a && d) { a.onclick = function () { FenvoliaDialog.open(d.id); return false; }; }
	}
	function init() {
		opens('uxLinkButton_AddRelationship', 'uxFenvoliaDialog_AddRelationships');
		opens('uxLinkButton_AddStatus', 'uxFenvoliaDialog_AddStatuses');
		opens('uxLinkButton_AddIcon', 'uxFenvoliaDialog_AddConfigurationItemTypeImage');
		var cancelIcon = el('uxButton_CancelIcon'), dialog = el('uxFenvoliaDialog_AddConfigurationItemTypeImage'), cancel = el('ContentPlaceHolderPageBody_uxButton_Cancel');
		if (cancelIcon && dialog) { cancelIcon.onclick = function () { FenvoliaDialog.close(dialog.id); return false; }; }
		if (cancel) { cancel.onclick = function () { window.location.href = '../ViewConfigDocuments.aspx?menuid=cmdbTypes'; return false; }; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
