// The Section control's client side (Section.cs registers it, with the block that sets section_CollapsePath,
// section_ExpandPath and section_CookieName, the page's class). A click on a section's header, its title or
// its image (the parts of the header with the class AllowCollapse) collapses or expands the section: its
// content and bottom are hidden or shown, its image and tip turn, and its hidden field
// <section's client ID>_SectionCollapsedState, which the server reads on a postback, gets True or False.
// A section whose field _SectionSaveState is True keeps its state in the cookie named section_CookieName
// ("id:True|id:False"), from which the page's next load opens it as it was left.
var Section = {
	// The direct child of el that has the class name.
	part: function (el, name) {
		for (var i = 0; i < el.childNodes.length; i++) {
			if ((' ' + el.childNodes[i].className + ' ').indexOf(' ' + name + ' ') >= 0) { return el.childNodes[i]; }
		}
		return null;
	},
	// The section (the panel's div) that holds el: the parent of its SectionArea.
	of: function (el) {
		while (el && (' ' + el.className + ' ').indexOf(' SectionArea ') < 0) { el = el.parentNode; }
		return el ? el.parentNode : null;
	},
	// The section's hidden field whose id ends in its client ID and the suffix.
	field: function (section, suffix) {
		var inputs = section.getElementsByTagName('input'), id = section.id + suffix;
		for (var i = 0; i < inputs.length; i++) {
			if (inputs[i].id.slice(-id.length) === id) { return inputs[i]; }
		}
		return null;
	},
	// The saved states, as { id: 'True' }.
	saved: function () {
		var states = {}, m = new RegExp('(?:^|;\\s*)' + section_CookieName.replace(/\./g, '\\.') + '=([^;]*)').exec(document.cookie);
		var entries = m ? decodeURIComponent(m[1]).split('|') : [];
		for (var i = 0; i < entries.length; i++) {
			var pair = entries[i].split(':');
			if (pair.length === 2) { states[pair[0]] = pair[1]; }
		}
		return states;
	},
	isCollapsed: function (section) {
		return Section.field(section, '_SectionCollapsedState').value.toLowerCase() === 'true';
	},
	setCollapsed: function (section, collapsed) {
		var area = Section.part(section, 'SectionArea');
		var image = Section.part(Section.part(area, 'SectionHeader'), 'SectionHeaderImage');
		Section.part(area, 'SectionContent').style.display = collapsed ? 'none' : '';
		Section.part(section, 'SectionPanelBottom').style.display = collapsed ? 'none' : '';
		if (image) {
			image.src = collapsed ? section_ExpandPath : section_CollapsePath;
			image.alt = image.title = collapsed ? 'Expand Section' : 'Collapse Section';
		}
		Section.field(section, '_SectionCollapsedState').value = collapsed ? 'True' : 'False';
		var save = Section.field(section, '_SectionSaveState');
		if (save && save.value.toLowerCase() === 'true') {
			var states = Section.saved(), entries = [];
			states[section.id] = collapsed ? 'True' : 'False';
			for (var id in states) { entries.push(id + ':' + states[id]); }
			document.cookie = section_CookieName + '=' + encodeURIComponent(entries.join('|')) + '; expires=' + new Date(new Date().getTime() + 365 * 86400000).toUTCString();
		}
	},
	expand: function (section) { Section.setCollapsed(section, false); },
	collapse: function (section) { Section.setCollapsed(section, true); },
	toggle: function (section) { Section.setCollapsed(section, !Section.isCollapsed(section)); },
	// On load, each section that saves its state takes the state the cookie keeps for it.
	restore: function () {
		var states = Section.saved(), inputs = document.getElementsByTagName('input');
		for (var i = 0; i < inputs.length; i++) {
			if (/_SectionSaveState$/.test(inputs[i].id) && inputs[i].value.toLowerCase() === 'true') {
				var section = Section.of(inputs[i]);
				if (section && states[section.id]) { Section.setCollapsed(section, states[section.id] === 'True'); }
			}
		}
	}
};
window.addEventListener('load', Section.restore);
document.addEventListener('click', function (e) {
	var el = e.target, cls = ' ' + el.className + ' ', parent = el.parentNode ? ' ' + el.parentNode.className + ' ' : '';
	if (cls.indexOf(' AllowCollapse ') >= 0 && (cls.indexOf(' SectionHeader ') >= 0 || parent.indexOf(' SectionHeader ') >= 0)) {
		Section.toggle(Section.of(el));
	}
});
