// The custom notification pages (AlertCustomNotificationPage, AssetCustomNotificationPage and
// ConfigurationItemCustomNotificationPage.aspx.cs add this file): radEditor holds the client ID of
// the body's editor (gwieMailBody), which Expand opens enlarged
// (expandField.expandResults('Body', $find(radEditor), ...)) and into which the Includes list
// (SelectNotificationTag.aspx) puts the tags chosen.
var radEditor = '';
(function () {
	function init() {
		var editor = document.querySelector('[id$="gwieMailBody_RadEditor2"]');
		if (editor) { radEditor = editor.id; }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
