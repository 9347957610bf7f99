// The category picker (CategorySelect.ascx.cs adds this file). The work items' Categorize... and a
// multiple-selection picker show its tree of categories.
var CategorySelect = {
	ShowTreeView: function () {
		var tree = document.querySelector('[id$="treeDiv"]');
		if (tree) { tree.style.display = 'block'; tree.scrollIntoView(false); }
	},
	// A click on a category: its identifier and name go into the picker's fields (those beside the
	// clicked tree) before the click posts back, where NodeClick reads the chosen CategoryID; a picker
	// of several categories adds the category to its list of identifiers, or takes it off again, ticks
	// or unticks its box and stays open (no postback) for the next choice. A tick on the box (the
	// tree's OnClientNodeChecked) chooses the category as a click does.
	NodeClicking: function (tree, args) {
		var node = args.get_node(), id = node.get_value(), prefix = tree.get_id().replace(/uxTreeView_Categories$/, '');
		function field(name) { return document.getElementById(prefix + name); }
		field('CategorySelect_uxHiddenFieldCategoryID').value = id;
		field('CategorySelect_uxHiddenFieldCategoryName').value = node.get_text();
		if (field('CategorySelect_HiddenFieldAllowMultipleSelection').value == 'true') {
			var list = field('CategorySelect_uxHiddenFieldMultCategoryIDs'), ids = list.value ? list.value.split(',') : [], at = ids.indexOf(id);
			if (at < 0) { ids.push(id); } else { ids.splice(at, 1); }
			list.value = ids.join(',');
			var box = node.get_element().querySelector('input[type="checkbox"]');
			if (box) { box.checked = at < 0; }
			args.set_cancel(true);
		}
	}
};
