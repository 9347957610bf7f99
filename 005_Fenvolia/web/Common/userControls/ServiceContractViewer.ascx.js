// The service contracts of a customer, company or asset (ServiceContractViewer.ascx.cs adds this
// file). Add Service Contract picks more in Common/dialogs/MultipleServiceContractSelect.aspx (the
// entry's contracts ticked already), whose OK hands them back to uxHiddenField_NewServiceContracts,
// and the viewer posts back to list them; Add New Service Contract opens a new contract's page
// for the entry (uxHiddenField_EntityId), which the contract covers when saved.
(function () {
	function field(id) { return document.querySelector('[id$="' + id + '"]'); }
	window.addServiceContract = function () {
		window.cSupportReturn = function (ids) {
			var f = field('uxHiddenField_NewServiceContracts');
			f.value = ids;
			if (window.__doPostBack) { __doPostBack(f.name, ''); } else { document.forms[0].submit(); }
		};
		return cSupport.openWindow(cSupportRoot + 'Common/dialogs/MultipleServiceContractSelect.aspx?PreSelectedIDs=' + encodeURIComponent(field('uxHiddenField_CurrentServiceContracts').value), 660, 350, 'winAddServiceContract');
	};
	// entityType: the entry's kind (EntityTypes: 1 customer, 2 company, 1024 asset).
	window.addNewServiceContract = function (entityType) {
		var param = { 1: 'CustomerID', 2: 'CompanyID', 1024: 'AssetID' }[entityType];
		return cSupport.openWindow(cSupportRoot + 'ServiceContract/Default.aspx?' + param + '=' + encodeURIComponent(field('uxHiddenField_EntityId').value), 1050, 558, null);
	};
})();
