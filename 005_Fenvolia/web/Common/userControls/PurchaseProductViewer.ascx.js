// A purchase's products (PurchaseProductViewer.ascx.cs adds this file). The quantity and quantity
// received boxes of a product that allows no partial quantities name this handler for their key
// presses: they take whole numbers, so the decimal point and comma are refused.
function telerikNumericFieldKeyPressHandler(sender, e) {
	if (/[.,]/.test(String.fromCharCode(e.which || e.keyCode))) { e.preventDefault(); }
}
