// The query-engine viewer's toolbar and rows (Viewer.ascx.cs adds this file): the action buttons
// (ActionBase and its subclasses) call doViewAction / doOpenAction, the view's own buttons
// handleRefresh / handleCancelSearch / handleExport, and a row click handleOpen<module>.

// The identifiers of the rows whose box is ticked: each row carries its data keys (ID).
function getSelectedIdentifiers() {
	var ids = [], boxes = document.querySelectorAll('input[type=checkbox][name$="$sel"]');
	for (var i = 0; i < boxes.length; i++) {
		var row = boxes[i].parentNode;
		while (row && row.tagName != 'TR') { row = row.parentNode; }
		if (boxes[i].checked && row && row.getAttribute('data-keys')) {
			var keys = new Function('return ' + row.getAttribute('data-keys'))();
			for (var k in keys) { ids.push(keys[k]); break; }
		}
	}
	return ids;
}

// Opens an action's dialog (url) in a window of the given size and posts it the selected rows and
// the module, the form fields ActionPageBase reads (txtSelectedIdentifiers, txtModule).
function doViewAction(module, width, height, scrollBars, url) {
	var name = 'viewAction' + new Date().getTime();
	window.open('', name, 'width=' + width + ',height=' + height + ',resizable=yes,scrollbars=' + (scrollBars ? 'yes' : 'no'));
	var form = document.createElement('form');
	form.method = 'post';
	form.action = url;
	form.target = name;
	var fields = { txtSelectedIdentifiers: getSelectedIdentifiers().join(','), txtModule: module };
	for (var f in fields) {
		var input = document.createElement('input');
		input.type = 'hidden';
		input.name = f;
		input.value = fields[f];
		form.appendChild(input);
	}
	document.body.appendChild(form);
	form.submit();
	document.body.removeChild(form);
}

// Opens the entry page (url ends in "ID=") once per selected identifier.
function doOpenAction(module, url) {
	var ids = getSelectedIdentifiers();
	if (ids.length == 0) { alert('Select at least one item to open.'); return; }
	for (var i = 0; i < ids.length; i++) { cSupport.openWindow(url + encodeURIComponent(ids[i]), 1050, 558, null); }
}

// The view's buttons post back through its hidden buttons.
function clickViewerButton(id) { var b = document.querySelector('[id$="' + id + '"]'); if (b) { b.click(); } }
function handleRefresh() { clickViewerButton('uxButton_Refresh'); }
function handleCancelSearch() { clickViewerButton('uxButton_CancelSearch'); }
function handleExport() { return openExportOptions(); }

// A row click opens the row's entry in its own window: one function per module, named by
// Viewer.ascx.cs ("handleOpen" + the module's name without spaces), the pages OpenDocumentAction
// opens for the module.
(function () {
	var pages = {
		Incidents: 'Incident/Default.aspx?ID=', Customers: 'Customer/Default.aspx?ID=', Companies: 'Company/Default.aspx?ID=',
		Problems: 'Problem/Default.aspx?ID=', Changes: 'Change/Default.aspx?ID=', Purchases: 'Purchase/Default.aspx?ID=',
		Products: 'Product/Default.aspx?ID=', Assets: 'Asset/Asset.aspx?ID=', KnowledgeEntries: 'KBase/KnowledgeEntry.aspx?ID=',
		Headlines: 'Headlines/Default.aspx?ID=', ServiceContracts: 'ServiceContract/Default.aspx?ID=',
		ConfigurationItems: 'ConfigurationItem/Default.aspx?ID=', Correspondence: 'Correspondence/Default.aspx?ID=',
		ArchivedIncidents: 'Archive/dialogs/ArchivedIncident.aspx?ID=', FAQs: 'FAQ/Default.aspx?id=',
		LicenseProfiles: 'Asset/SoftwareLicense.aspx?ID=', AssetScanComparison: 'Common/Asset/dialogs/AssetScanComparison.aspx?ID=',
		DynamicAssetScan: 'Common/Asset/dialogs/AssetScanResults.aspx?dynamicScanID=',
		InventoryScan: 'Common/Asset/dialogs/AssetScanResults.aspx?inventoryScanID='
	};
	for (var name in pages) {
		window['handleOpen' + name] = (function (page) {
			return function (sender, args) { cSupport.openWindow(cSupportRoot + page + encodeURIComponent(args.getDataKeyValue('ID')), 1050, 558, null); };
		})(pages[name]);
	}
})();

// A view of no module has no entry page: its rows open nothing. Nor do the views whose rows have
// no page in the rep's site: the survey responses ("SurveyRequests") and requests ("Surveys"),
// which customers answer in the survey client, the configuration and the desktop content.
function handleOpenNone(sender, args) { return false; }
var handleOpenSurveyRequests = handleOpenNone, handleOpenSurveys = handleOpenNone, handleOpenConfiguration = handleOpenNone, handleOpenDesktopContent = handleOpenNone;

// The work items view holds incidents, problems, changes and purchases: a row's key names the
// item and its kind (EntityTypes) as "id:type", as the change's list of work items keys them.
function handleOpenWorkItems(sender, args) {
	var key = String(args.getDataKeyValue('ID')).split(':');
	var page = { 16: 'Incident', 32: 'Problem', 64: 'Change', 128: 'Purchase' }[key[1]];
	if (page) { cSupport.openWindow(cSupportRoot + page + '/Default.aspx?ID=' + encodeURIComponent(key[0]), 1050, 558, null); }
}
