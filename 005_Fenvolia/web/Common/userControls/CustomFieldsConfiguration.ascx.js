// The custom fields of each kind of entry (CustomFieldsConfiguration.ascx.cs adds this file): a
// list's Delete, once confirmed, has the server delete the fields ticked in that list (the kind's
// btnPerform...Delete).
var CustomFieldsConfiguration = {
	deleteFields: function (kind) {
		if (confirm('OK to delete the selected custom fields?')) { document.querySelector('[id$="btnPerform' + kind + 'Delete"]').click(); }
	}
};
