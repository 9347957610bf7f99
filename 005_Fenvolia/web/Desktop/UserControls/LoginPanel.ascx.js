// The desktop's header (LoginPanel.ascx.cs adds this file). Its search box lists, by kind, the
// entries that match what is typed (SearchService): an entry's value is "module:id", a kind's
// heading "module:0:true" when the rep may create one ("false" otherwise). A chosen entry opens in
// its own window; a heading that allows it opens a new entry of its kind.
var LoginPanel = {
	pages: {
		1: 'Incident/Default.aspx?ID=', 2: 'Customer/Default.aspx?ID=', 3: 'Company/Default.aspx?ID=', 4: 'Problem/Default.aspx?ID=',
		5: 'Change/Default.aspx?ID=', 6: 'Purchase/Default.aspx?ID=', 7: 'Product/Default.aspx?ID=', 8: 'Archive/dialogs/ArchivedIncident.aspx?ID=',
		9: 'Asset/Asset.aspx?ID=', 11: 'FAQ/Default.aspx?id=', 12: 'Headlines/Default.aspx?ID=', 13: 'KBase/KnowledgeEntry.aspx?ID=',
		23: 'ServiceContract/Default.aspx?ID='
	},
	SearchItemSelected: function (sender, args) {
		var value = args.get_item().get_value().split(':'), page = LoginPanel.pages[value[0]];
		if (value.length == 2) { cSupport.openWindow(cSupportRoot + page + encodeURIComponent(value[1]), 1050, 558, null); }
		else if (value[2] == 'true') { cSupport.openWindow(cSupportRoot + page.split('?')[0], 1050, 558, null); }
	}
};
