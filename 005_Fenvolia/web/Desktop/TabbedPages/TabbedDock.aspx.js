// The dashboard tab's script (TabbedDock.aspx.cs adds it): the docks' title-bar commands. Each
// command's name is its action and what it acts on, "Action|target".
function commandHandler(sender, args) {
	var name = args.Command.get_name(), i = name.indexOf('|');
	var action = name.substring(0, i), target = name.substring(i + 1);
	switch (action) {
		// New Window: the component's own page (query, chart, report, URL).
		case 'FullScreen':
			window.open(target);
			break;
		// Refresh Screen: the component's frame, iFrame_<component>, loads again.
		case 'Refresh':
			var frame = document.getElementById(target) || document.getElementsByName(target)[0];
			if (frame) { frame.src = frame.src; }
			break;
		// Alert: a new alert on the query or chart ("QueryId=12", "QueryChartId=3").
		case 'Alert':
			window.open(cSupportRoot + 'Desktop/TabbedPages/Alerts/AlertDesigner.aspx?' + target);
			break;
		// Maximize in Tab: the tab shows this query alone (the page's MaximizeView handler).
		case 'Maximize':
			postHiddenField('uxHiddenField_MaximizeView', target);
			break;
	}
}

// The tab menu's Show Availability opens the tab with ShowAvailability=true: the page's own
// button shows the availability options.
function showAvailability() {
	var button = document.querySelector('[id$="uxButton_ShowAvailability"]');
	if (button) { button.click(); }
}

// A dock's component reloads in its frame (iFrame_<component>) every refresh interval of the
// component (ms), as its Refresh Screen command does; the first call (start) only sets the timer.
// The dock sets it again after each partial postback, so a frame keeps one timer.
var refreshTimers = {};
function refreshTimer(frameName, interval, start) {
	if (!start) {
		var frame = document.getElementsByName(frameName)[0];
		if (frame) { frame.src = frame.src; }
	}
	clearTimeout(refreshTimers[frameName]);
	if (interval > 0) { refreshTimers[frameName] = setTimeout(function () { refreshTimer(frameName, interval, false); }, interval); }
}

// A component page in a dock (chart or report viewer) whose settings changed shows the tab
// anew: the tab's page loads again from its own address.
function redirectTabbedDockToSelf() {
	window.location.href = window.location.href.replace(/#.*$/, '');
}

// The view tab's search box: Enter searches the view for the box's words, which go into the page's
// uxHiddenField_Search, whose change runs the search.
function searchViewKeyPress(box, e) {
	if ((e.which || e.keyCode) != 13) { return true; }
	postHiddenField('uxHiddenField_Search', box.value);
	return false;
}

// A hidden field of the page (by the end of its id) takes the value and is posted, so that its
// change handler runs (Maximize in Tab, the search box).
function postHiddenField(idEnd, value) {
	var field = document.querySelector('[id$="' + idEnd + '"]');
	field.value = value;
	if (window.__doPostBack) { __doPostBack(field.name, ''); } else { document.forms[0].submit(); }
}

// The search menu's Advanced Search: the view's search dialog (SearchView.aspx, whose return fills
// uxHiddenField_AdvancedSearchFilter), offering to search within the results while a search is shown.
function openSearchView() {
	var existing = document.querySelector('[id$="uxHiddenField_EnableSearchWithinResults"]').value == 'true';
	window.open(cSupportRoot + 'Desktop/dialogs/SearchView.aspx?ID=' + document.querySelector('[id$="uxHiddenField_SelectedViewId"]').value + (existing ? '&IsExistingSearch=true' : ''));
}
