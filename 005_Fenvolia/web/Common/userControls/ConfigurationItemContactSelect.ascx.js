// The contacts of configuration items (ConfigurationItemContactSelect.ascx.cs adds this file): the
// Configuration Item link shows the tree of configuration items, whose node lists its contacts.
var ConfigurationItemContactSelect = {
	ShowTreeView: function () {
		var tree = document.querySelector('[id$="uxTreeView_ConfigurationItems"]');
		tree.style.display = 'block';
		tree.scrollIntoView(false);
	}
};
