// The service catalog picker (ServiceCatalogSelect.ascx.cs adds this file). An entry chosen in its
// search box ("catalogId:entryId") goes into the control's selected value, which posts back: the
// server hands it on to returnServiceCatalog, as the catalogs' own links do.
var ServiceCatalogSelect = {
	SearchItemSelected: function (sender, args) {
		var selected = document.querySelector('[id$="uxHiddenField_SelectedValue"]');
		selected.value = args.get_item().get_value();
		__doPostBack(selected.name, '');
	}
};
