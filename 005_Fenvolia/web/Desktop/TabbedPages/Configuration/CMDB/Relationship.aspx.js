// The relationship page (Relationship.aspx.cs adds this file): the configuration item types it
// relates. The page posts the members as the chosen entries of uxListBox_Members, which lists every
// type; the user moves a type between the non-members (uxListBox_NonMembers) and the members shown
// (uxListBox_MembersDisplay) by double-clicking it, and the choice in uxListBox_Members follows. A
// member marked nonRemovableItem (a type whose only relationship this is) stays. Cancel goes back to
// the relationships.
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function member(value, selected) {
		var members = el('uxListBox_Members');
		for (var i = 0; i < members.options.length; i++) {
			if (members.options[i].value == value) { members.options[i].selected = selected; }
		}
	}
	function move(from, to, selected) {
		var list = el(from), option = list.options[list.selectedIndex];
		if (!option || option.className == 'nonRemovableItem') { return; }
		el(to).appendChild(option);
		member(option.value, selected);
	}
	function init() {
		var nonMembers = el('uxListBox_NonMembers'), shown = el('uxListBox_MembersDisplay'), cancel = el('uxButton_Cancel');
		if (nonMembers) { nonMembers.ondblclick = function () { move('uxListBox_NonMembers', 'uxListBox_MembersDisplay', true); }; }
		if (shown) { shown.ondblclick = function () { move('uxListBox_MembersDisplay', 'uxListBox_NonMembers', false); }; }
		if (cancel) { cancel.onclick = function () { window.location.href = '../ViewConfigDocuments.aspx?menuid=cmdbRelationships'; return false; }; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
