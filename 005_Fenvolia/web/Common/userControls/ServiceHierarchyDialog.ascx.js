// The service hierarchy of a change or purchase from the service catalog, in a dialog of the work
// item's page (ServiceHierarchyDialog.ascx.cs adds this file; the server opens it): Close closes
// it, with no postback.
var ServiceHierarchyDialog = {
	close: function () {
		for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_ServiceHierarchy$/.test(id)) { FenvoliaDialog.close(id); } }
	}
};
