// A text shown whole in a dialog of the page (ExpandDisplay.ascx.cs adds this file; the server
// opens it): Close closes it, with no postback.
var ExpandDisplay = {
	close: function () {
		for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_ExpandDisplay$/.test(id)) { FenvoliaDialog.close(id); } }
	}
};
