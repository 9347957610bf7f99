// The HTML editor (FENVOLIAEditor.ascx.cs adds this file). The server marks a postback in
// FenvoliaEditor.IsPostBack.
var FenvoliaEditor = { IsPostBack: false };
// For a rep with Enable Tab off the server sets disableTab = true (FENVOLIAEditor.ascx.cs OnEditorLoad): Tab then
// moves on from the editor instead of inserting a tab (the editor's InsertTab shortcut is removed).
var disableTab;
function FenvoliaEditorLoad(editor, args) {
	if (disableTab) { editor.removeShortCut('InsertTab'); }
}
// An editor whose field takes no images (AllowImages off) names this for its commands: the image
// manager's command is refused.
function OnClientCommandExecuting(editor, args) {
	if (args.get_commandName() == 'ImageManager') { args.set_cancel(true); }
}
