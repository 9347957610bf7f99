// FenvoliaDialog's client side (FenvoliaDialog.cs registers it): each control keeps its jQuery UI
// dialog as FenvoliaDialog[its client ID]; the server opens and closes one by that ID, as in
// FenvoliaDialog.close('ctl00_uxFenvoliaDialog_SelectCategories'). A dialog that the page's startup script
// opens before the document is ready (its control is still null) opens once it has been made.
var FenvoliaDialog = {
	open: function (id) { if (FenvoliaDialog[id]) { FenvoliaDialog[id].dialog('open'); } else if (FenvoliaDialog[id] === null) { $(function () { FenvoliaDialog.open(id); }); } },
	close: function (id) { if (FenvoliaDialog[id]) { FenvoliaDialog[id].dialog('close'); } }
};
