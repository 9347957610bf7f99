// The end-user desktop's navigator tree (EUDNavigatorTreeView.ascx.cs adds this file). Add opens
// the list of what can be added under the chosen item (uxAddItemMenu, whose entries the server
// enables for that item); the entry chosen (Section, Link, SubMenu, Separator) goes to
// uxAddedNodeType and the page is posted back as Add's own link does, which adds the new item.
function addNavigatorItem(sender, args) {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	var add = el('uxLinkButton_Add'), target = /__doPostBack\('([^']*)'/.exec(add.getAttribute('href') || '');
	el('uxAddItemMenu').style.display = 'none';
	el('uxAddedNodeType').value = args.get_item().get_value();
	if (target) { __doPostBack(target[1], ''); }
}
// A node dropped on another (the tree's OnClientNodeDropping): NodeDrop on the server reads how it was dropped
// (uxActualDropPosition) and the item it left (uxDraggedNodeOriginalParentNodeValue, -1 the root's), and finds the
// node already under the one it was dropped on; a node is not dropped on itself or on a node below it.
function navigatorNodeDropping(sender, args) {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	var source = args.get_sourceNode(), dest = args.get_destNode();
	for (var n = dest; n !== sender; n = n.get_parent()) { if (n.get_value() == source.get_value()) { args.set_cancel(true); return; } }
	el('uxActualDropPosition').value = args.get_dropPosition();
	el('uxDraggedNodeOriginalParentNodeValue').value = source.get_parent() === sender ? '-1' : source.get_parent().get_value();
	sender.trackChanges();
	dest.get_nodes().add(source);
	sender.commitChanges();
}
(function () {
	function el(id) { return document.querySelector('[id$="_' + id + '"]'); }
	function init() {
		var add = el('uxLinkButton_Add'), menu = el('uxAddItemMenu');
		if (!add || !menu || add.getAttribute('disabled')) { return; }
		add.onclick = function () {
			var r = add.getBoundingClientRect();
			menu.style.position = 'absolute';
			menu.style.left = (r.left + window.pageXOffset) + 'px';
			menu.style.top = (r.bottom + window.pageYOffset) + 'px';
			menu.style.display = 'block';
			return false;
		};
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
