// FenvoliaDialog's client side (FenvoliaDialog.cs registers it): each control keeps its jQuery UI
// dialog as FenvoliaDialog[its client ID]; the server opens and closes one by that ID, as in
// FenvoliaDialog.close('ctl00_uxFenvoliaDialog_SelectCategories').
var FenvoliaDialog = {
	open: function (id) { if (FenvoliaDialog[id]) { FenvoliaDialog[id].dialog('open'); } },
	close: function (id) { if (FenvoliaDialog[id]) { FenvoliaDialog[id].dialog('close'); } }
};
