// A change's schedule (ScheduleSetup.ascx.cs adds this file): the change's Schedule... opens the
// control's dialog; a change whose schedule has been saved keeps its occurrence choice.
var ScheduleSetup = {
	dialogId: function () {
		for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_ScheduleChange$/.test(id)) { return id; } }
		return null;
	},
	Open: function () { FenvoliaDialog.open(ScheduleSetup.dialogId()); },
	DisableOccurenceList: function () {
		var inputs = document.querySelectorAll('[id*="uxRadioButtonList_Occurrence"] input, input[id*="uxRadioButtonList_Occurrence"]');
		for (var i = 0; i < inputs.length; i++) { inputs[i].disabled = true; }
	}
};
