// The customer picker in a dialog of the page (SelectCustomerDialog.ascx.cs adds this file): when
// the dialog opens on a new search, the cursor goes to the customer search box.
function handleLoad() {
	document.querySelector('[id$="uxTextBox_CustomerSearch"]').focus();
}
