// The cost center and job function picker (CostCenterSelect.ascx.cs adds this file, and
// CostCenterSelectClientId, the prefix of its elements' IDs): the Cost Center and Job Function
// links show the tree of cost centers with their job functions.
var CostCenterSelect = {
	ShowTreeView: function () {
		var tree = document.getElementById(CostCenterSelectClientId + 'uxRadTreeView_CostCenters');
		tree.style.display = 'block';
		tree.scrollIntoView(false);
	}
};
