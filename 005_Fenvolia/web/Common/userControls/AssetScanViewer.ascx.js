// The asset scans of a work item (AssetScanViewer.ascx.cs adds this file): the menus' Scan...
// opens the scan selector for the work item (its number and type) and, with one asset, that
// asset (its GUID and type).
var AssetScanViewer = {
	field: function (id) { return document.querySelector('[id*="ScanViewer"][id$="' + id + '"]').value; },
	openNewScan: function () {
		var f = AssetScanViewer.field, guids = f('uxHiddenField_AssetGuids').split(','), types = f('uxHiddenField_AssetTypeIds').split(',');
		var url = cSupportRoot + 'Common/Asset/dialogs/AssetScanSelector.aspx?incidentNumber=' + encodeURIComponent(f('uxHiddenField_WorkItemNumber')) +
			'&workItemType=' + encodeURIComponent(f('uxHiddenField_ContainerType'));
		if (guids.length == 1 && guids[0]) { url += '&assetGUID=' + encodeURIComponent(guids[0]) + '&assetTypeID=' + encodeURIComponent(types[0]); }
		return cSupport.openWindow(url, 800, 600, null);
	}
};
