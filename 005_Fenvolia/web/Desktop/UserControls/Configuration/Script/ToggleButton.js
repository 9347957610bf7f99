// The on/off toggle button (ToggleButton.ascx.cs includes this file and calls ToggleState with the
// control's client ID): the click turns the state held in uxOnState over, shows it by the button's
// on/off image position, runs the control's OnClientClick script (uxOnClientClick) and posts back
// (StateChanged on the server) only when the control has AutoPostBack (uxAutoPostBack).
function ToggleState(id) {
	var state = document.getElementById(id + '_uxOnState');
	var button = document.getElementById(id + '_uxToggleButton');
	var on = state.value != 'true';
	state.value = on ? 'true' : 'false';
	button.className = button.className.replace(/\b(On|Off)ImagePosition(MouseOut|MouseOver)\b/, (on ? 'On' : 'Off') + 'ImagePositionMouseOut');
	var script = document.getElementById(id + '_uxOnClientClick').value;
	if (script) { new Function(script).call(button); }
	return document.getElementById(id + '_uxAutoPostBack').value == 'true';
}
