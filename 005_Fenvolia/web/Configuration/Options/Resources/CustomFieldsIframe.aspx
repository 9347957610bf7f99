<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Configuration.Options.Resources.CustomFieldsIframe" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Custom Fields Iframe</title>
<script type="text/javascript">
// Add (no field) and a row (the field's ID) open the custom field dialog on this collection; the
// incident categories' fields (IsForIncident) can be required on close.
function openCustomField(id) {
	var incident = /[?&]IsForIncident=/i.test(window.location.search);
	cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/EditCustomField.aspx?COLLECTION_ID=' + encodeURIComponent(document.getElementById('txtCustFieldCollID').value) + (incident ? '&IsForIncident=true' : '') + (id ? '&ID=' + encodeURIComponent(id) : ''), 600, 550, null);
}
// The dialog saved a field in the collection given (made for the first field of a list that had none): the list
// shows it, and the page around the list keeps it for its save (its txtCustFieldCollID).
function showCustomFieldCollection(id) {
	var fields = parent != window ? parent.document.getElementsByTagName('input') : [];
	for (var i = 0; i < fields.length; i++) { if (/txtCustFieldCollID$/.test(fields[i].id)) { fields[i].value = id; } }
	window.location.href = window.location.pathname + window.location.search.replace(/([?&]ID=)\d*/i, '$1' + id);
}
</script>

</head>
<body>
<form id="frmCustomFieldsIframe" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblAdd" runat="server"><a href="javascript:openCustomField(0);">Add</a></asp:Label>
<a id="DeleteCustomFields" runat="server"></a>
<iframe id="idViewFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaDataGrid ID="viwCustomFields" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CUSTOM_FIELDS" RowClick="openCustomField" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
<input type="hidden" id="txtCustFieldCollID" runat="server" />
<input type="button" id="btnPerformDelete" runat="server" OnServerClick="btnPerformDelete_ServerClick" value="Perform Delete" />
</form>
</body>
</html>
