// The group lists (Groups.ascx.cs adds this file): each list's Delete (support reps', customers',
// assets' and configuration items' groups) deletes the groups ticked in that list once the user
// confirms it.
(function () {
	function init() {
		var deletes = document.querySelectorAll('[id$="_uxButton_DeleteRepGroup"], [id$="_uxButton_DeleteCustomerGroup"], [id$="_uxButton_DeleteAssetGroup"], [id$="_uxButton_DeleteConfigurationItemGroup"]');
		for (var i = 0; i < deletes.length; i++) {
			deletes[i].onclick = function () { return confirm('Delete the selected groups?'); };
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
