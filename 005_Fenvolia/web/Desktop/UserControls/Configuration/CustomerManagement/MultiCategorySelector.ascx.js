// The category list picker (uxMultiCategorySelector.ascx.cs adds this file): "Add Categories"
// opens the category dialog (its Submit posts the choice, and the server closes the dialog),
// Cancel closes it, and "Remove Categories" takes the chosen lines out of the list and out of the
// hidden field of category identifiers that the page saves ("4,9,": each followed by a comma).
(function () {
	function init() {
		var adds = document.querySelectorAll('[id$="uxLinkButtonAddCategories"]');
		for (var i = 0; i < adds.length; i++) { wire(adds[i].id.replace(/uxLinkButtonAddCategories$/, '')); }
	}
	function wire(prefix) {
		function el(id) { return document.getElementById(prefix + id); }
		function dialog(command) {
			var d = window.FenvoliaDialog && FenvoliaDialog[prefix + 'uxFenvoliaDialog_SelectSurveyCategories'];
			if (d) { d.dialog(command); }
		}
		el('uxLinkButtonAddCategories').onclick = function () { dialog('open'); return false; };
		var cancel = el('uxButtonCancelCategorySelection');
		if (cancel) { cancel.onclick = function () { dialog('close'); return false; }; }
		var remove = el('uxLinkButtonRemoveCategories');
		if (remove) {
			remove.onclick = function () {
				var list = el('lstCategories'), ids = '';
				for (var i = list.options.length - 1; i >= 0; i--) {
					if (list.options[i].selected) { list.remove(i); }
				}
				for (var j = 0; j < list.options.length; j++) { ids += list.options[j].value + ','; }
				el('txtCategoryIDs').value = ids;
				return false;
			};
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
