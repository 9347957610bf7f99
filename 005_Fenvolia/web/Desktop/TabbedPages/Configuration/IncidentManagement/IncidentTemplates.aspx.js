// The incident template page (IncidentTemplates.aspx.cs adds this file). Clear Assignee takes the
// default assignee and group away (the ids the page posts become 0, the name shown goes). Where
// incidents require a short description (uxHiddenField_ShortDescriptionRequired, "true"), the
// template is not saved without one.
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function init() {
		var clear = el('lbClearAssignee'), save = el('Submit1');
		if (clear) {
			clear.onclick = function () {
				el('txtAssigneeID').value = '0';
				el('txtAssigneeGroupID').value = '0';
				el('txtDefaultAssigneeDisplay').value = '';
				el('lblDefaultAssigneeValue').innerHTML = '';
				clear.style.display = 'none';
				return false;
			};
		}
		if (save) {
			save.onclick = function () {
				var required = el('uxHiddenField_ShortDescriptionRequired'), text = el('uxTextBox_ShortDescription');
				if (required && required.value == 'true' && text && text.value.replace(/^\s+|\s+$/g, '') == '') {
					alert('A short description is required.');
					return false;
				}
				return true;
			};
		}
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
