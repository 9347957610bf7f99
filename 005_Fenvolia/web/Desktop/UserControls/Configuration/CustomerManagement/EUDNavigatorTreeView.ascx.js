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
