// Client functions that the server code names in links and menu items ("javascript:WorkItem.…",
// "javascript:reopenIncident()"). Plain script; pages load it through PageBase.
(function () {
	var root = '/';
	var s = document.getElementsByTagName('script');
	for (var i = 0; i < s.length; i++) {
		var m = /^(.*\/)Common\/script\/cSupport\.js/i.exec(s[i].getAttribute('src') || '');
		if (m) { root = m[1]; break; }
	}
	function query(name) {
		var m = new RegExp('[?&]' + name + '=([^&#]*)', 'i').exec(window.location.search);
		return m ? decodeURIComponent(m[1].replace(/\+/g, ' ')) : '';
	}
	function open(url, w, h) {
		return window.open(url, '_blank', 'width=' + (w || 700) + ',height=' + (h || 500) + ',resizable=yes,scrollbars=yes');
	}
	function refresh() { window.location.href = window.location.href; }
	var idParam = { incident: 'IncidentID', problem: 'ProblemID', change: 'ChangeID', purchase: 'PurchaseID' };
	window.cSupportRoot = root;
	// The Common folder's URL, with its slash: the server code opens dialogs as COMMON_FILES_PATH + 'dialogs/…'.
	window.COMMON_FILES_PATH = root + 'Common/';
	// The value of a field written by the server whose id ends in the control's ID.
	function field(id) { var el = document.querySelector('[id$="' + id + '"]'); return el ? el.value : ''; }
	var numberParam = { incident: 'IncidentNumber', problem: 'ProblemNumber', change: 'ChangeNumber' };
	window.WorkItem = {
		id: function () { return query('ID') || query('IncidentID') || query('ProblemID') || query('ChangeID') || query('PurchaseID'); },
		addEntryToWorkHistory: function (type) {
			type = (type || 'incident').toLowerCase();
			var p = idParam[type] || 'ID';
			return open(root + 'Common/dialogs/AddWorkHistoryNote.aspx?HistoryType=' + encodeURIComponent(type) + '&' + p + '=' + encodeURIComponent(WorkItem.id()), 700, 550);
		},
		expandHistory: function (type) { return open(root + 'Common/dialogs/ExpandHistory.aspx?HistoryType=' + encodeURIComponent(type || '') + '&ID=' + encodeURIComponent(WorkItem.id())); },
		refreshHistory: function () { refresh(); },
		handleHistoryViewChange: function () { refresh(); },
		doPrint: function (type) { return open(root + 'Common/dialogs/Print.aspx?Type=' + encodeURIComponent(type || '') + '&ID=' + encodeURIComponent(WorkItem.id())); },
		doDelete: function (type) { return open(root + 'Common/dialogs/DeleteWorkItem.aspx?Type=' + encodeURIComponent(type || '') + '&ID=' + encodeURIComponent(WorkItem.id()), 450, 250); },
		doClose: function () { if (window.opener) { window.close(); } else { window.location.href = root + 'Default.aspx'; } },
		openWorkItem: function (type, id) { window.location.href = root + (type || 'Incident') + '/Default.aspx?ID=' + encodeURIComponent(id); },
		returnNewWorkItem: function () { if (window.opener) { try { window.opener.location.reload(); } catch (e) { } } window.close(); },
		// The category's call script; its OK writes the script into the work history of the open
		// work item (the page at Incident/, Problem/ or Change/), named by its number.
		viewCallScript: function (base, categoryId) {
			var type = (/\/(Incident|Problem|Change)\//i.exec(window.location.pathname) || [, 'incident'])[1].toLowerCase();
			return open(base + 'dialogs/ViewCallScript.aspx?CategoryID=' + encodeURIComponent(categoryId) + '&' + numberParam[type] + '=' + encodeURIComponent(field('uxHiddenField_Number')), 600, 450);
		},
		showToolTip: function () { },
		resizeForm: function () { }
	};
	// Reopen a closed incident: the incident page reopens it when asked with Reopen=True.
	window.reopenIncident = function () {
		var url = window.location.href.replace(/([?&])Reopen=[^&]*&?/i, '$1');
		window.location.href = url + (url.indexOf('?') < 0 ? '?' : (/[?&]$/.test(url) ? '' : '&')) + 'Reopen=True';
	};
	// The call-script dialog, having saved the script into the history, refreshes its opener's.
	window.refreshIncidentWorkHistory = function () {
		if (window.opener && window.opener.WorkItem) { try { window.opener.WorkItem.refreshHistory(); } catch (e) { } }
	};
	// Dialogs opened with window.open hand their result back and close.
	window.closeDialog = function (refreshOpener) {
		if (refreshOpener && window.opener) { try { window.opener.location.reload(); } catch (e) { } }
		window.close();
	};
	// Dialogs and windows that the server code opens by name ("cSupport.openWindow(…)" and the like).
	// openWindow(url, width, height, name, …): the further flags of the original (modal, scroll bars,
	// tool bars) are taken as given by the browser's own window features.
	function openPicker(page, base, field, extra) {
		return open(base + '/dialogs/' + page + '?TargetField=' + encodeURIComponent(field.id) + '&SelectedDate=' + encodeURIComponent(field.value || '') + (extra || ''), 330, 330);
	}
	window.cSupport = {
		openWindow: function (url, w, h, name) { var win = window.open(url, name || '_blank', 'width=' + (w || 700) + ',height=' + (h || 500) + ',resizable=yes,scrollbars=yes'); if (win) { win.focus(); } return win; },
		doCloseWindow: function () { window.close(); },
		openPrintWindow: function () { window.print(); },
		openDatePicker: function (base, field, futureOnly) { return openPicker('DatePicker.aspx', base, field, futureOnly ? '&EnableFutureDatesOnly=true' : ''); },
		openDateTimePicker: function (base, field) { return openPicker('DateTimePicker.aspx', base, field); },
		// A link in a history entry: (page under the site's root, with its first parameter after '&'
		// rather than '?', then search, action, menus and window set) opens the page in the window
		// the last argument names, 'FireRadWindow/NAME:name|height:600px|width:960px'.
		navigateToContextMenuModal: function (page, search, action, menu, menus, target) {
			var url = root + (page.indexOf('?') < 0 ? page.replace('&', '?') : page), spec = {};
			var parts = (target || '').replace(/^[^\/]*\//, '').split('|');
			for (var i = 0; i < parts.length; i++) { var kv = parts[i].split(':'); spec[kv[0].toLowerCase()] = kv[1]; }
			return cSupport.openWindow(url, parseInt(spec.width, 10) || 700, parseInt(spec.height, 10) || 500, spec.name);
		},
		openChangePassword: function (base, type, numChars, id) { return open(base + '/dialogs/ChangePassword.aspx?type=' + encodeURIComponent(type) + '&numChars=' + (numChars || 0) + '&id=' + encodeURIComponent(id), 400, 250); }
	};
	// The query viewer's action dialogs (doViewAction) end with ViewAction.complete, or after an
	// error or a deletion finishDeletion: the view that opened them shows the result, and they close.
	function completeAction() {
		if (window.opener) { try { if (window.opener.handleRefresh) { window.opener.handleRefresh(); } else { window.opener.location.reload(); } } catch (e) { } }
		window.close();
	}
	cSupport.ViewAction = { complete: completeAction, finishDeletion: completeAction };
	window.finishDeletion = completeAction;
	// A group's name in the group lists and the group dialogs opens the group in its editor.
	function openGroup(page, id) { return cSupport.openWindow(root + 'Desktop/TabbedPages/Configuration/' + page + '?ID=' + encodeURIComponent(id), 1050, 558, null); }
	window.openCustomerGroups = function (id) { return openGroup('CustomerManagement/CustomerGroup.aspx', id); };
	window.openRepGroups = function (id) { return openGroup('SupportRepresentatives/repGroup.aspx', id); };
	window.openAssetGroups = function (id) { return openGroup('AssetManagement/AssetGroup.aspx', id); };
	window.openConfigurationItemGroups = function (id) { return openGroup('CMDB/CIGroup.aspx', id); };
	// Menu items written with a menu to close after their action ("…; HideMenu('Help', 'ctl00_menu')",
	// FenvoliaRadMenuItem): the item of that text in that menu closes its list until the pointer
	// leaves it.
	window.HideMenu = function (itemName, menu) {
		var m = document.getElementById(menu), links = m ? m.querySelectorAll('li > a, li > span') : [];
		for (var i = 0; i < links.length; i++) {
			var li = links[i].parentNode, list = li.getElementsByTagName('ul')[0];
			if (list && links[i].textContent.replace(/^\s+|\s+$/g, '') == itemName) {
				list.style.display = 'none';
				li.addEventListener('mouseleave', function show() { this.getElementsByTagName('ul')[0].style.display = ''; this.removeEventListener('mouseleave', show); });
			}
		}
	};
	// The date pickers hand the chosen date to the field named by TargetField in the opener.
	window.returnDate = function (date) {
		var target = document.getElementById('txtTargetField');
		var time = document.getElementById('txtStartTimeHr');
		if (time) { date += ' ' + time.value + ':' + document.getElementById('txtStartTimeMn').value + ' ' + document.getElementById('txtStartTimeDayPart').value; }
		if (window.opener && target) { var field = window.opener.document.getElementById(target.value); if (field) { field.value = date; } }
		window.close();
	};
})();
