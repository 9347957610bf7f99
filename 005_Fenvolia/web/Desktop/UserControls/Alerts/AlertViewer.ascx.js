// The rep's alerts (AlertViewer.ascx.cs adds this file): Add Alert opens the alert designer for a
// new alert, an alert's identifier opens that alert there (AlertDesigner reads AlertId).
var AlertViewer = {
	openAlert: function (id) {
		return window.open(cSupportRoot + 'Desktop/TabbedPages/Alerts/AlertDesigner.aspx' + (id ? '?AlertId=' + encodeURIComponent(id) : ''));
	}
};
