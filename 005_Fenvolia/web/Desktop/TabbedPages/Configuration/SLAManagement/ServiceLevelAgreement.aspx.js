// The service level agreement page (ServiceLevelAgreement.aspx.cs adds this file). The page shows
// the tabs of the chosen options when it loads; this keeps them in step as the options change:
// the approval tabs with their "require approvals" boxes, the auto-reassignment tabs with the
// second escalation type and the increment-priority tabs with the third. The change tabs show only
// while change management is on (changeEnabled, written by the page). In each single view the
// events list shows the recipient list (and a warning's interval) of the chosen event only, in
// the order of the list's items; the hidden lists still post, so the save reads them all.
(function () {
	function el(id) { return document.querySelector('[id$="' + id + '"]'); }
	function showTab(text, show) {
		var strip = el('uxRadTabStrip_Main');
		var links = strip ? strip.querySelectorAll('a, span') : [];
		for (var i = 0; i < links.length; i++) {
			if (links[i].textContent.replace(/^\s+|\s+$/g, '') == text) { links[i].style.display = show ? '' : 'none'; }
		}
	}
	function update() {
		var type = el('ddlType'), incident = el('uxCheckBox_IncidentRequireApprovals'), change = el('uxCheckBox_ChangeRequireApprovals');
		var index = type ? type.selectedIndex : -1, changes = typeof changeEnabled == 'undefined' || changeEnabled;
		if (incident) { showTab('Incident Approvals', incident.checked); }
		if (change) { showTab('Change Approvals', change.checked && changes); }
		showTab('Incident Auto-Reassignment', index == 1);
		showTab('Change Auto-Reassignment', index == 1 && changes);
		showTab('Incident Increment Priority', index == 2);
		showTab('Change Increment Priority', index == 2 && changes);
	}
	function warning(name) { return ['uxLabel_' + name + 'Interval', 'uxTextBox_' + name + 'Interval', 'uxCheckBoxList_' + name]; }
	function lists(names) { var r = []; for (var i = 0; i < names.length; i++) { r.push(typeof names[i] == 'string' ? ['uxCheckBoxList_' + names[i]] : names[i]); } return r; }
	var events = {
		uxDropDownList_Events: lists(['Creation', 'CustomerCreation', 'AddWorkHistory', 'Reassignment', 'Resolve',
			warning('ScheduledImpDateWarning'), 'ScheduledImpDate', warning('ReviewDateWarning'), 'ReviewDate',
			warning('DueDateWarning'), 'DueDate', 'ResultsRecorded', 'ScheduledChangeOpening',
			'ScheduledChangeOpeningWarning', 'ScheduledChangeGenerated', 'AddCustomerWorkHistory']),
		uxDropDownList_IncidentEvents: lists(['IncidentCreation', 'IncidentCustomerCreation', 'IncidentEmailCreation',
			'IncidentReopen', 'IncidentRoute', 'IncidentWorkHistorySave', 'ScheduledTicketOpening',
			'ScheduledTicketOpeningWarning', 'ScheduledTicketGenerated'])
	};
	function showEvent(listId) {
		var list = el(listId), groups = events[listId];
		if (!list) { return; }
		for (var i = 0; i < groups.length; i++) {
			for (var j = 0; j < groups[i].length; j++) {
				var c = el(groups[i][j]);
				if (c) { c.style.display = list.value == String(i) ? '' : 'none'; }
			}
		}
	}
	function init() {
		var ids = ['ddlType', 'uxCheckBox_IncidentRequireApprovals', 'uxCheckBox_ChangeRequireApprovals'];
		for (var i = 0; i < ids.length; i++) { var c = el(ids[i]); if (c) { c.addEventListener('change', update); } }
		for (var listId in events) {
			var list = el(listId);
			if (list) { list.addEventListener('change', (function (id) { return function () { showEvent(id); }; })(listId)); showEvent(listId); }
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
