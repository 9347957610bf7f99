// Input helpers the pages call: allow only digits in a box, and trim a field's value.
function isNumberKey(evt) { var c = evt.which ? evt.which : evt.keyCode; return c < 32 || (c >= 48 && c <= 57); }
function trimField(el) { if (el && el.value) { el.value = el.value.replace(/^\s+|\s+$/g, ''); } }
// The key press handlers that the pages bind to their boxes with jQuery (custom fields, the view's
// search): a key that the box's kind of value doesn't take is refused. Control keys always pass.
var Input = (function () {
	function key(evt) { return evt.which ? evt.which : evt.keyCode; }
	function takes(evt, chars) { var c = key(evt); return c < 32 || chars.indexOf(String.fromCharCode(c)) >= 0; }
	return {
		// A whole number: digits.
		numericFieldKeyPressHandler: function (evt) { return isNumberKey(evt); },
		// A number (NUMBERONLY custom fields): digits, a leading minus and one decimal point.
		decimalNumberFieldKeyPressHandler: function (evt) {
			var c = String.fromCharCode(key(evt)), value = this.value || '';
			if (c == '.') { return value.indexOf('.') < 0; }
			if (c == '-') { return value.indexOf('-') < 0 && (this.selectionStart || 0) == 0; }
			return isNumberKey(evt);
		},
		// An amount (CURRENCY custom fields): as a number, and the thousands separator.
		currencyFieldKeyPressHandler: function (evt) { return String.fromCharCode(key(evt)) == ',' || Input.decimalNumberFieldKeyPressHandler.call(this, evt); },
		// A date (and the view search's boxes that take one): digits and the date and time separators.
		dateFieldKeyPressHandler: function (evt) { return takes(evt, '0123456789/-.: APMapm'); }
	};
})();
