// The cost center page (CostCenter.ascx.cs adds this file): Delete deletes the cost center once the
// user confirms it.
(function () {
	function init() {
		var remove = document.querySelector('[id$="_uxButton_Delete"]');
		if (remove) { remove.onclick = function () { return confirm('Delete this cost center?'); }; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
