// The desktop's tab menu (TabMenu.ascx.cs adds this file). The tabs' context menus hand their
// choice, "choice:dashboard[:more]" (TabMenuChoices), to the server in the hidden field
// uxHiddenField_MenuAction (a new or renamed tab's name in uxHiddenField_NewTabName); a new
// component goes to the desktop's uxHiddenField_AddDock.

// Shows a context menu (its client ID) where the user clicked, instead of posting back.
function showMenu(e, menuId) {
	if (e.preventDefault) { e.preventDefault(); }
	$find(menuId).show(e);
	return false;
}

(function () {
	function field(id) { return document.querySelector('[id$="' + id + '"]'); }
	function post(action, name, shared) {
		field('uxHiddenField_MenuAction').value = action;
		if (name != null) { field('uxHiddenField_NewTabName').value = name; }
		if (shared) { field('uxHiddenField_SharedTab').value = 'true'; }
		document.forms[0].submit();
	}
	function openInNewWindow(target) {
		window.open(/^\d+$/.test(target) ? cSupportRoot + 'Desktop/TabbedPages/TabbedDock.aspx?DashboardId=' + target : target);
	}
	function newTab(shared) {
		var name = prompt('Name of the new tab:', '');
		if (name) { post('4:0:false', name, shared); }
	}
	// A menu item's value: the choice, then what it acts on (the rest may hold a colon, as a URL).
	function choice(args) {
		var value = args.get_item().get_value(), i = value.indexOf(':');
		return { choice: parseInt(i < 0 ? value : value.substring(0, i), 10), rest: i < 0 ? '' : value.substring(i + 1), value: value };
	}
	// A tab's own menu: rename, sharing and permissions (only on the open tab: its page's availability
	// options), open in a new window, close, delete, move, add a component.
	window.contextMenuItemClicked = function (sender, args) {
		var c = choice(args), parts = c.value.split(':');
		switch (c.choice) {
			case 4: var name = prompt('New name of the tab:', ''); if (name) { post(c.value, name); } break;
			case 5: showAvailability(); break;
			case 6: case 8: post(c.value); break;
			case 7: if (confirm(parts.slice(2).join(':'))) { post(c.value); } break;
			case 9: openInNewWindow(c.rest); break;
			case 10: field('uxHiddenField_AddDock').value = c.rest; document.forms[0].submit(); break;
		}
	};
	// The reports' and configuration's tabs: open in a new window.
	window.specialContextMenuItemClicked = function (sender, args) {
		var c = choice(args);
		if (c.choice == 9) { openInNewWindow(c.rest); }
	};
	// The "add tab" menu: a new private or shared tab, or an existing tab (the group headers carry -1).
	window.newDashboardContextMenuItemClicked = function (sender, args) {
		var c = choice(args);
		switch (c.choice) {
			case 1: newTab(false); break;
			case 2: newTab(true); break;
			case 3: if (c.value.split(':')[1] != '-1') { post(c.value); } break;
			case 10: field('uxHiddenField_AddDock').value = c.rest; document.forms[0].submit(); break;
		}
	};
})();
