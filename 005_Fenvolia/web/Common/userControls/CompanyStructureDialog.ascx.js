// A company's place among its parent and child companies, in a dialog of the company's page
// (CompanyStructureDialog.ascx.cs adds this file; the server opens it): Close closes it, with no
// postback.
var CompanyStructureDialog = {
	close: function () {
		for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_CompanyStructure$/.test(id)) { FenvoliaDialog.close(id); } }
	}
};
