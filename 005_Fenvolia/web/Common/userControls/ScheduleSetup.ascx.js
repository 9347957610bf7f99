// A change's schedule (ScheduleSetup.ascx.cs adds this file): the change's Schedule... opens the
// control's dialog; a change whose schedule has been saved keeps its occurrence choice; the
// occurrence choice shows its own fields.
var ScheduleSetup = {
	dialogId: function () {
		for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_ScheduleChange$/.test(id)) { return id; } }
		return null;
	},
	Open: function () { FenvoliaDialog.open(ScheduleSetup.dialogId()); },
	DisableOccurenceList: function () {
		var inputs = document.querySelectorAll('[id*="uxRadioButtonList_Occurrence"] input, input[id*="uxRadioButtonList_Occurrence"]');
		for (var i = 0; i < inputs.length; i++) { inputs[i].disabled = true; }
	},
	// One Time shows the one-time fields only, any other choice the recurring ones, as the OK reads the
	// choice (not One Time is recurring). A saved schedule's page holds only its own panel, and stays so.
	ShowOccurrence: function () {
		var single = document.querySelector('[id$="uxPanel_Single"]'), recurring = document.querySelector('[id$="uxPanel_Recurring"]');
		var oneTime = document.querySelector('input[id*="uxRadioButtonList_Occurrence"][value="1"]');
		if (!single || !recurring) { return; }
		single.style.display = oneTime && oneTime.checked ? '' : 'none';
		recurring.style.display = oneTime && oneTime.checked ? 'none' : '';
	},
	Init: function () {
		var inputs = document.querySelectorAll('input[id*="uxRadioButtonList_Occurrence"]');
		for (var i = 0; i < inputs.length; i++) { inputs[i].onclick = ScheduleSetup.ShowOccurrence; }
		ScheduleSetup.ShowOccurrence();
	}
};
if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', ScheduleSetup.Init); } else { ScheduleSetup.Init(); }
