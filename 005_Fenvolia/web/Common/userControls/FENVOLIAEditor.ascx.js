// The HTML editor (FENVOLIAEditor.ascx.cs adds this file). The server marks a postback in
// FenvoliaEditor.IsPostBack.
var FenvoliaEditor = { IsPostBack: false };
// An editor whose field takes no images (AllowImages off) names this for its commands: the image
// manager's command is refused.
function OnClientCommandExecuting(editor, args) {
	if (args.get_commandName() == 'ImageManager') { args.set_cancel(true); }
}
