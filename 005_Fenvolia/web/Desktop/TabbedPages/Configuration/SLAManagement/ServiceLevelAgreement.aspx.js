// The service level agreement page (ServiceLevelAgreement.aspx.cs adds this file). The page shows
// the tabs of the chosen options when it loads; this keeps them in step as the options change:
// the approval tabs with their "require approvals" boxes, the auto-reassignment tabs with the
// second escalation type and the increment-priority tabs with the third. The change tabs show only
// while change management is on (changeEnabled, written by the page).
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
	function init() {
		var ids = ['ddlType', 'uxCheckBox_IncidentRequireApprovals', 'uxCheckBox_ChangeRequireApprovals'];
		for (var i = 0; i < ids.length; i++) { var c = el(ids[i]); if (c) { c.addEventListener('change', update); } }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
