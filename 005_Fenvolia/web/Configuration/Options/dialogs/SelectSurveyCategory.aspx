<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.SelectSurveyCategory" AutoEventWireup="false" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Survey Category</title>
<script type="text/javascript">
// The categories chosen ("path,id;path,id;", SelectSurveyCategory.aspx.cs writes doDialogOk): the
// window that opened the dialog takes them, through the handler it left (cSupportReturn) or else in
// its category list (lstCategories, the path shown for each id) and its field of category ids
// (txtCategoryIDs, "4,9,"), and the dialog closes.
function doDialogOk(categories) {
	var opener = window.opener;
	if (opener && opener.cSupportReturn) { opener.cSupportReturn(categories); window.close(); return; }
	var list = opener ? opener.document.querySelector('[id$="lstCategories"]') : null;
	var ids = opener ? opener.document.querySelector('[id$="txtCategoryIDs"]') : null;
	if (list && ids) {
		var entries = categories.split(';'), value = '';
		list.options.length = 0;
		for (var i = 0; i < entries.length; i++) {
			var comma = entries[i].lastIndexOf(',');
			if (comma < 0) { continue; }
			var id = entries[i].substring(comma + 1);
			list.options[list.options.length] = new Option(entries[i].substring(0, comma), id);
			value += id + ',';
		}
		ids.value = value;
	}
	window.close();
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<uc:CategorySelect ID="uxcs_Categories" runat="server" OnCategorySelectionChanged="uxHiddenField_CategoryId_ValueChanged" />
</form>
</body>
</html>
