// Stand-in, used only on this Linux machine, not part of the product: the page head asks for
// jQuery 1.3.2 (Common/script/jquery-1.3.2.min.js), which no package here serves. web-start.sh
// writes Debian's jQuery there, followed by this file: the members of 1.3.2 that the project's
// scripts call and that later versions dropped.
(function ($) {
	// A set made from a selector keeps it (.selector), as 1.3.2's sets do: .live delegates by it.
	var init = $.fn.init;
	$.fn.init = function (selector, context, root) {
		var set = new init(selector, context, root);
		if (typeof selector === 'string') { set.selector = selector; }
		return set;
	};
	$.fn.init.prototype = $.fn;
	// .live(events, handler): the handler runs for every element that matches the selector, now
	// or later (an event delegated from the document).
	if (!$.fn.live) {
		$.fn.live = function (events, handler) {
			$(document).on(events, this.selector, handler);
			return this;
		};
	}
	// .size(): the number of elements.
	if (!$.fn.size) {
		$.fn.size = function () { return this.length; };
	}
})(jQuery);
