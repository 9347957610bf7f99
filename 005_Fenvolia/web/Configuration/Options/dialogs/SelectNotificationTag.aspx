<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectNotificationTag" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Notification Tag</title>
<script type="text/javascript">
// A tag chosen in the list (SelectNotificationTag.aspx.cs writes handleTagSelection('Tag Name')):
// "<Tag Name>" goes into the notification's body in the window that opened the list, at the
// cursor of its editor (the page's radEditor names it), and the list stays open for more tags.
// While that window's Expand dialog is open (its Includes hands expandField to showIncludeDialog),
// the tag goes into the dialog's editor, whose OK writes the body.
function handleTagSelection(tag) {
	var opener = window.opener, text = '&lt;' + tag + '&gt;';
	var expand = opener && opener.expandField, dialog = expand && expand.dialogId() ? opener.FenvoliaDialog[expand.dialogId()] : null;
	var field = dialog && dialog.dialog('isOpen') ? expand.element('fenvoliaTxtField_RadEditor2').id : opener && opener.radEditor;
	var editor = field ? (opener.$find ? opener.$find(field) : null) : null;
	if (editor && editor.pasteHtml) { editor.pasteHtml(text); return; }
	var box = field ? opener.document.getElementById(field) : null;
	if (!box) { alert('The notification that opened this list is no longer open.'); return; }
	var start = typeof box.selectionStart == 'number' ? box.selectionStart : box.value.length;
	var end = typeof box.selectionEnd == 'number' ? box.selectionEnd : start;
	box.value = box.value.substring(0, start) + text + box.value.substring(end);
	box.selectionStart = box.selectionEnd = start + text.length;
	box.focus();
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table id="tagList" runat="server"></table>
</form>
</body>
</html>
