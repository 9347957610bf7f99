// The custom number settings (CustomNumberConfig.ascx.cs adds this file). Their save is made in two
// passes: when the changes ask for a restart of the number sequence, the first pass saves nothing
// and writes confirmSequenceRestart(mandatory, message). OK saves again with the sequence restarted
// (uxHiddenInputRestartSequence "yes"); Cancel on an optional restart saves again without it, on a
// mandatory one saves nothing. The second pass is the host page's own save button
// (uxHiddenFieldHostPageSaveButtonID), with the question answered (uxHiddenFieldShowedConfirm).
function confirmSequenceRestart(mandatory, message) {
	function el(id) { return document.querySelector('[id$="' + id + '"]'); }
	var restart = confirm(message);
	if (!restart && mandatory) { return; }
	el('uxHiddenInputRestartSequence').value = restart ? 'yes' : 'no';
	el('uxHiddenFieldShowedConfirm').value = 'true';
	document.getElementById(el('uxHiddenFieldHostPageSaveButtonID').value).click();
}
