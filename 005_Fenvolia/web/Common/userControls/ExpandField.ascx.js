// A field's text edited in a larger box (ExpandField.ascx.cs adds this file; the control stands
// once on a page as uxExpandField). expandField.expandResults(title, target, isEditor, showIncludes)
// opens its dialog under the title with the target's text: a text box given as a jQuery object
// (the custom fields' text areas), or an HTML editor ($find of a RadEditor, isEditor), which the
// dialog's own editor then shows in place of its text box. OK writes the text back to the target;
// with showIncludes the dialog offers the page's tags (the page's showIncludeDialog).
var expandField = {
	element: function (id) { return document.querySelector('[id*="uxExpandField_"][id$="' + id + '"]'); },
	dialogId: function () {
		for (var id in FenvoliaDialog) { if (/uxExpandField_dialog$/.test(id)) { return id; } }
		return null;
	},
	expandResults: function (title, target, isEditor, showIncludes) {
		var id = expandField.dialogId(), box = expandField.element('txtTextField'), editorElement = expandField.element('fenvoliaTxtField_RadEditor2');
		var editor = isEditor ? $find(editorElement.id) : null;
		box.style.display = expandField.element('uxImageButton_TxtFieldSpellCheck').style.display = isEditor ? 'none' : '';
		editorElement.style.display = isEditor ? '' : 'none';
		if (isEditor) { editor.set_html(target.get_html(true)); } else { box.value = target.val(); }
		var buttons = {
			'OK': function () {
				if (isEditor) { target.set_html(editor.get_html(true)); } else { target.val(box.value); }
				FenvoliaDialog.close(id);
			},
			'Cancel': function () { FenvoliaDialog.close(id); }
		};
		if (showIncludes) { buttons['Includes'] = function () { showIncludeDialog(expandField); }; }
		FenvoliaDialog[id].dialog('option', 'title', title);
		FenvoliaDialog[id].dialog('option', 'buttons', buttons);
		FenvoliaDialog.open(id);
	}
};
