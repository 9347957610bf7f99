// The company picker (CompanySelect.ascx.cs adds this file). In the dialog that gives customers
// companies (IsAddCompanyDialog) a company of the list is chosen as their main company: its
// Main Company button, which the grid renders unchecked, is checked again after each postback
// (search, paging, sorting) from uxHiddenField_PrimaryCompany.
function checkPrimaryCompany() {
	var id = document.querySelector('[id$="uxHiddenField_PrimaryCompany"]').value;
	var buttons = document.getElementsByName('uxRadio_PrimaryCompany');
	for (var i = 0; i < buttons.length; i++) { buttons[i].checked = buttons[i].value == id; }
}
