// ConfigurationItemRelationshipViewer's client side (the control registers it): a click on a related item
// (a div "ci" under "ciRelatedItem", whose id is the item's identifier) focuses the viewer on that item. The
// viewer's "ciContainer" is named by the control's UniqueID: it posts back with the identifier, or, with the
// class ciUseCallback, asks the server by ASP.NET's client callback, whose answer "<script or null>:<html>"
// takes the viewer's place (the control's div) and then runs its script. A link in the item's name runs its
// own onclick instead.
var ConfigurationItemRelationshipViewer = {
	select: function (container, id) {
		var name = container.getAttribute('name');
		if ((' ' + container.className + ' ').indexOf(' ciUseCallback ') < 0) {
			__doPostBack(name, id);
		}
		else {
			WebForm_DoCallback(name, id, ConfigurationItemRelationshipViewer.show, container.parentNode, null, true);
		}
	},
	show: function (result, viewer) {
		var i = result.indexOf(':'), script = result.substring(0, i);
		viewer.innerHTML = result.substring(i + 1);
		if (script !== 'null') { window.eval(script); }
	}
};
document.addEventListener('click', function (e) {
	var el = e.target, item = null;
	for (; el && el.className !== undefined; el = el.parentNode) {
		var cls = ' ' + el.className + ' ';
		if (el.tagName === 'A') { return; }
		if (cls.indexOf(' ci ') >= 0 && el.parentNode && (' ' + el.parentNode.className + ' ').indexOf(' ciRelatedItem ') >= 0) { item = el; }
		if (item && cls.indexOf(' ciContainer ') >= 0) { ConfigurationItemRelationshipViewer.select(el, item.id); return; }
	}
});
