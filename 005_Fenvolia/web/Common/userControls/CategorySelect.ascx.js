// The category picker (CategorySelect.ascx.cs adds this file). The work items' Categorize... and a
// multiple-selection picker show its tree of categories.
var CategorySelect = {
	ShowTreeView: function () {
		var tree = document.querySelector('[id$="treeDiv"]');
		if (tree) { tree.style.display = 'block'; tree.scrollIntoView(false); }
	}
};
