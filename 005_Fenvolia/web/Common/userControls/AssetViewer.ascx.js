// The assets of a work item, customer or company (AssetViewer.ascx.cs adds this file): the menus'
// Select Asset... picks them in Common/dialogs/SelectAsset.aspx, an asset's name opens it.
var AssetViewer = {
	// Its fields (the asset scan viewer beside it has fields of the same names).
	field: function (id) { return document.querySelector('[id$="' + id + '"]:not([id*="ScanViewer"])'); },
	// The picker gets the work item (its kind's ID), the assets it has with their item counts, the
	// customer and the container type; its choice comes back through handleAssetSelection, and the
	// viewer shows the assets after its Refresh.
	selectAsset: function () {
		var f = AssetViewer.field, kind = (/\/(Incident|Problem|Change|Purchase)\//i.exec(window.location.pathname) || [, 'Incident'])[1];
		var id = f('uxHiddenField_Identifier'), customer = f('uxHiddenField_CustomerId');
		var url = cSupportRoot + 'Common/dialogs/SelectAsset.aspx?Type=' + encodeURIComponent(f('uxHiddenField_ContainerType').value) +
			'&' + kind + 'ID=' + encodeURIComponent(id ? id.value : '') + '&AssetIds=' + encodeURIComponent(f('uxHiddenField_AssetIds').value) +
			'&PreSelectedWorkItemItemCounts=' + encodeURIComponent(f('uxHiddenField_WorkItemItemCounts').value) +
			(customer ? '&CustomerID=' + encodeURIComponent(customer.value) : '');
		window.cSupportReturn = function (ids, type, counts) {
			// The picker hands back the assets the viewer had too; the new ones are those it lacked.
			var had = ',' + f('uxHiddenField_AssetIds').value + ',';
			f('uxHiddenField_NewAssetIds').value = ids.split(',').filter(function (id) { return had.indexOf(',' + id + ',') < 0; }).join(',');
			f('uxHiddenField_AssetIds').value = ids;
			if (counts !== undefined) { f('uxHiddenField_WorkItemItemCounts').value = counts; }
			f('uxButton_Refresh').click();
		};
		return cSupport.openWindow(url, 800, 550, 'SelectAsset');
	},
	openAsset: function (id) { return cSupport.openWindow(cSupportRoot + 'Asset/Asset.aspx?ID=' + encodeURIComponent(id), 1050, 558, null); },
	// Update Item Counts with several assets shows the counts of the ticked ones: it goes on only
	// when an asset's row is ticked.
	doContinue: function () {
		var boxes = document.querySelectorAll('[id*="uxGridView_Assets"][id$="uxCheckBox_FenvoliaRowSelector"]');
		for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { return true; } }
		alert('Select the assets whose item counts to update.');
		return false;
	}
};
