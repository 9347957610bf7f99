// The group access dialog (GroupAccessDialog.ascx.cs adds this file and opens and closes the dialog,
// uxFenvoliaDialog_GroupAccess). jQuery UI moves an open dialog to the end of the page, outside the
// form, where its Add, Remove, Cancel and Close would post nothing: as it opens, the dialog is put
// back into the form.
(function ($) {
	$(document).bind('dialogopen', function (e) {
		if (!/uxFenvoliaDialog_GroupAccess$/.test(e.target.id)) { return; }
		var dialog = $(e.target).parent();
		if (dialog.closest('form').length == 0) { dialog.appendTo($('form:first')); }
	});
})(jQuery);
