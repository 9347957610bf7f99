// The vendor product import (VendorProductImport.ascx.cs adds this file): while Import posts the
// products and the server stores them, the processing message (uxDiv_ProcessingMessage) shows.
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function init() {
		var importButton = el('uxButton_Import'), message = el('uxDiv_ProcessingMessage');
		if (importButton && message) { importButton.onclick = function () { message.style.display = ''; return true; }; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
