// The customer picker in a dialog of the page (SelectCustomerDialog.ascx.cs adds this file): when
// the dialog opens on a new search, the cursor goes to the customer search box.
function handleLoad() {
	document.querySelector('[id$="uxTextBox_CustomerSearch"]').focus();
}

// Select Services (TabMenu): the customer chosen in the dialog goes to the function its Finish field
// names, which advances to the service catalog step; the catalog or entry then chosen goes to its Ok,
// which the server hands on. Without such a function the customer goes as cSupport.js sends it.
(function () {
	var toOpener = window.returnCustomerOrRep;
	function dialog(id) { var finish = document.querySelector('[id$="uxHiddenField_Finish"]'); return finish && document.getElementById(finish.id.replace(/uxHiddenField_Finish$/, id)); }
	window.returnCustomerOrRep = function (type, id) {
		var finish = window[(dialog('uxHiddenField_Finish') || {}).value];
		if (finish) { finish(id); } else { toOpener.apply(null, arguments); }
	};
	window.returnCustomerForServiceCatalog = function (id) { dialog('txtCustomerID').value = id; dialog('uxButton_AdvanceToServiceCatalogSelection').click(); };
	window.returnServiceCatalog = function (value) { dialog('uxHiddenField_ServiceCatalogID').value = value; dialog('uxButton_Ok').click(); };
})();
