// The desktop's quick-create toolbar (DesktopCreateToolbar.ascx.cs adds this file): a button's
// value is the kind of entry it creates (EntityTypes), and its click opens that kind's new entry,
// as the tab menu's create menu does. A service request starts with the tab menu's Select
// Services (the customer, then the service).
var DesktopCreateToolbar = {
	pages: {
		16: 'Incident/Default.aspx', 32: 'Problem/Default.aspx', 64: 'Change/Default.aspx', 128: 'Purchase/Default.aspx',
		1: 'Customer/Default.aspx', 2: 'Company/Default.aspx', 1024: 'Asset/Asset.aspx', 8192: 'Product/Default.aspx',
		4096: 'KBase/KnowledgeEntry.aspx', 32768: 'Asset/DynamicAssetScans.aspx', 65536: 'Common/Asset/dialogs/AssetScanComparison.aspx',
		16384: 'Asset/AssetCreationWizard.aspx', 263944: 'Headlines/Default.aspx', 2111552: 'ServiceContract/Default.aspx',
		527888: 'FAQ/Default.aspx', 131972: 'Asset/SoftwareLicense.aspx', 4223104: 'ConfigurationItem/Default.aspx'
	},
	ButtonClicked: function (sender, args) {
		var kind = args.get_item().get_value();
		if (kind == 8446208) { document.querySelector('[id$="uxButton_SelectServices"]').click(); }
		else { window.open(cSupportRoot + DesktopCreateToolbar.pages[kind]); }
	}
};
