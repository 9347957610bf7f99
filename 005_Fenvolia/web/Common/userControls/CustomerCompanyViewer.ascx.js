// A customer's companies (CustomerCompanyViewer.ascx.cs adds this file). Add Company picks more in
// the company picker (Common/dialogs/multipleComapnySelect.aspx, the customer's companies ticked
// already), whose OK hands them back to uxHiddenField_NewCompanies, and the viewer posts back to
// list them; Add New Company opens a new company's page for the customer (uxHiddenField_EntityId),
// which makes the customer one of its own when saved. The grid's Main Company buttons keep the
// customer's main company in uxHiddenField_NewPrimaryCompany.
(function () {
	function field(id) { return document.querySelector('[id$="' + id + '"]'); }
	function buttons() { return document.getElementsByName('uxRadio_PrimaryCompany'); }
	window.addCompany = function () {
		window.cSupportReturn = function (ids) {
			var f = field('uxHiddenField_NewCompanies');
			f.value = ids;
			if (window.__doPostBack) { __doPostBack(f.name, ''); } else { document.forms[0].submit(); }
		};
		return cSupport.openWindow(cSupportRoot + 'Common/dialogs/multipleComapnySelect.aspx?PreSelectedIDs=' + encodeURIComponent(field('uxHiddenField_CurrentCompanies').value), 660, 350, 'winAddCompany');
	};
	// (The viewer names the new company 0.)
	window.addNewCompany = function () {
		return cSupport.openWindow(cSupportRoot + 'Company/Default.aspx?CustomerID=' + encodeURIComponent(field('uxHiddenField_EntityId').value), 795, 558, null);
	};
	// The main company's button is checked (after each postback, and when the server chose one).
	window.checkPrimaryCompany = function () {
		var id = field('uxHiddenField_NewPrimaryCompany').value, b = buttons();
		for (var i = 0; i < b.length; i++) { b[i].checked = b[i].value == id; }
	};
	// A disabled viewer, or a customer whose companies the directory synchronises, keeps its main company.
	window.disablePrimaryCompany = function (disabled) {
		var b = buttons();
		for (var i = 0; i < b.length; i++) { b[i].disabled = disabled; }
	};
})();
