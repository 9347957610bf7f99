// The category tree (CategoriesTreeView.ascx.cs adds this file). Copy keeps the chosen category
// (uxHidden_CopyNodeID) for Paste, which copies it under the category chosen then, and shows Paste;
// Edit starts renaming the chosen category in the tree, whose NodeEdit saves the name.
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function selectedCategory() {
		var tree = window.$find ? $find(el('uxTreeView_Categories').id) : null;
		return tree ? tree.get_selectedNode() : null;
	}
	function init() {
		var copy = el('uxLinkButton_Copy'), edit = el('uxLinkButton_Edit');
		if (copy) {
			copy.onclick = function () {
				var node = selectedCategory();
				if (node) {
					el('uxHidden_CopyNodeID').value = node.get_value();
					el('uxLinkButton_Paste').style.display = 'inline';
				}
				return false;
			};
		}
		if (edit) {
			edit.onclick = function () {
				var node = selectedCategory();
				if (node) { node.startEdit(); }
				return false;
			};
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
