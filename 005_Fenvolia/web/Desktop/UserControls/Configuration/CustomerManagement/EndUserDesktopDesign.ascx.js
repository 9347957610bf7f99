// The end-user desktop's designer (EndUserDesktopDesign.ascx.cs adds this file): the fields of the
// component chosen to add, closing the Add Component tip once the component is added, and the
// Theme Builder window.
function endUserDesktopDesignField(id) { return document.querySelector('[id$="_' + id + '"]') || document.getElementById(id); }

// A component chosen in the home page's list shows the fields it has, as the list's server handler
// does (EudPortalComponentType): FAQs their topics' label, knowledge search its feedback and
// usefulness options where those features are on, a work item viewer its type, a URL viewer its
// URL and no detail page title, a spacer no fields at all.
function AdjustItemDetails(list, useFeedback, useUsefulness) {
	var type = parseInt(list.value, 10), shown = {
		uxDivNonSpacerFields: type != 32, uxDivDetailPageTitle: type != 16, uxDivFaqTopicLabel: type == 2,
		uxDivKnowledgeSearchBar: type == 4 && useFeedback, uxDivUsefulnessEnable: type == 4 && useUsefulness,
		uxDivWorkItemType: type == 8, uxDivURLViewer: type == 16
	};
	for (var id in shown) {
		var div = endUserDesktopDesignField(id);
		if (div) { div.style.display = shown[id] ? 'inline' : 'none'; }
	}
}

// The component is added (Add Component posted back, written before the tip in the page): the tip
// that held its fields closes.
function CloseAddComponentToolTip() {
	function close() {
		var tip = endUserDesktopDesignField('uxRadToolTipAddComponent');
		if (tip) { tip.style.display = 'none'; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', close); } else { close(); }
}

// Theme Builder opens the builder in its window on the theme chosen in the list
// (EudThemeBuilder.aspx?ID=<desktop>&SelectedTheme=<theme>, as the server writes it).
(function () {
	function init() {
		var link = endUserDesktopDesignField('uxLinkButton_ThemeBuilder');
		if (!link) { return; }
		link.onclick = function () {
			var win = endUserDesktopDesignField('uxRadWindow_ThemeBuilder'), frame = win ? win.getElementsByTagName('iframe')[0] : null;
			var theme = endUserDesktopDesignField('uxDropDownListThemeName');
			if (!frame) { return false; }
			frame.src = frame.getAttribute('src').replace(/([?&]SelectedTheme=)[^&]*/, '$1' + encodeURIComponent(theme ? theme.value : ''));
			win.style.display = 'block';
			return false;
		};
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
