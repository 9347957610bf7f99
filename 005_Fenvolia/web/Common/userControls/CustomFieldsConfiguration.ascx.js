// The custom fields of each kind of entry (CustomFieldsConfiguration.ascx.cs adds this file): a
// list's Delete, once confirmed, has the server delete the fields ticked in that list (the kind's
// btnPerform...Delete). A kind's Add (no field) and its rows (the field's ID) open the custom field
// dialog on that kind's collection (its CustomCollectionType); the incidents' fields can be required on close.
var CustomFieldsConfiguration = {
	deleteFields: function (kind) {
		if (confirm('OK to delete the selected custom fields?')) { document.querySelector('[id$="btnPerform' + kind + 'Delete"]').click(); }
	},
	open: function (type, id) {
		cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/EditCustomField.aspx?TYPE=' + type + (type == 0 ? '&IsForIncident=true' : '') + (id ? '&ID=' + encodeURIComponent(id) : ''), 600, 550, null);
	}
};
(function (types) {
	for (var kind in types) { CustomFieldsConfiguration[kind] = (function (type) { return function (id) { CustomFieldsConfiguration.open(type, id); }; })(types[kind]); }
})({ incident: 0, customer: 1, asset: 2, company: 4, problem: 6, change: 7, purchase: 8, serviceContract: 9, cmdb: 10, knowledgeEntry: 11 });
