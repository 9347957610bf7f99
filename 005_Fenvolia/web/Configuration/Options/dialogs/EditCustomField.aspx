<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.EditCustomField" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Custom Field</title>
<script type="text/javascript">
// The default value of a field with choices is picked from its options (one a line or comma-separated),
// as the server fills the lists when it opens a saved field; the lists follow the options as they are typed.
function customFieldOptionsChanged() {
	var options = document.getElementById('txtOptions').value.split(/\r?\n|,/), single = document.getElementById('ddlDefaultValue'), multiple = document.getElementById('lbDefaultValue');
	var chosen = single.value;
	single.options.length = 0; multiple.options.length = 0;
	single.options[0] = new Option('Select', 'Select');
	for (var i = 0; i < options.length; i++) {
		var option = options[i].replace(/^\s+|\s+$/g, '');
		if (option.length > 0) { single.options[single.options.length] = new Option(option, option, false, option == chosen); multiple.options[multiple.options.length] = new Option(option, option); }
	}
}
</script>
</head>
<body>
<form id="frmDialog" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table>
<tr><td><asp:Label ID="lblRow" runat="server" Text="Row:" /></td><td><asp:DropDownList ID="ddlRow" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblLabel" runat="server" Text="Label:" /></td><td><asp:TextBox ID="txtLabel" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label ID="lblRequiredOnSave" runat="server" Text="Required:" /></td><td><asp:RadioButtonList ID="rbRequiredOnSave" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<asp:PlaceHolder ID="phRequiredOnClose" runat="server" Visible="false">
<tr><td><asp:Label ID="lblRequiredOnClose" runat="server" Text="Required on Close:" /></td><td><asp:RadioButtonList ID="rbRequiredOnClose" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AvailableToCustomers" runat="server" Visible="false">
<tr><td><asp:Label ID="Label1" runat="server" Text="Available to Customers:" /></td><td><asp:RadioButtonList ID="uxRadioButtonList_AvailableToCustomers" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:LinkButton ID="uxLinkButton_EditAccess" runat="server" Text="End user desktops" OnClientClick="var l = document.getElementById('uxCheckBoxList_EudAccess'); l.style.display = l.style.display == 'none' ? '' : 'none'; return false;" />
<asp:CheckBoxList ID="uxCheckBoxList_EudAccess" runat="server" DataTextField="EUD_URL" DataValueField="ID" style="display:none" /></td></tr>
</asp:PlaceHolder>
<tr><td><asp:Label ID="lblType" runat="server" Text="Type:" /></td><td><asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">Text</asp:ListItem><asp:ListItem Value="1">Text Area</asp:ListItem><asp:ListItem Value="2">Radio Buttons</asp:ListItem><asp:ListItem Value="3">Check Boxes</asp:ListItem><asp:ListItem Value="4">List Box</asp:ListItem><asp:ListItem Value="5">Drop-Down List</asp:ListItem><asp:ListItem Value="6">Date</asp:ListItem><asp:ListItem Value="7">Date and Time</asp:ListItem><asp:ListItem Value="8">Number</asp:ListItem><asp:ListItem Value="9">Currency</asp:ListItem><asp:ListItem Value="10">Hyperlink</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblOptions" runat="server" Text="Options:" /></td><td><asp:TextBox ID="txtOptions" runat="server" TextMode="MultiLine" Rows="4" onchange="customFieldOptionsChanged()" /></td></tr>
<tr><td><asp:Label ID="lblTextAreaDefaultValue" runat="server" Text="Default (text area):" /></td><td><asp:TextBox ID="txtAreaDefaultValue" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
<tr><td><asp:Label ID="lblTextDefaultValue" runat="server" Text="Default (text):" /></td><td><asp:TextBox ID="txtDefaultValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblComboDefaultValue" runat="server" Text="Default (choice):" /></td><td><asp:DropDownList ID="ddlDefaultValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDateTimeDefaultValue" runat="server" Text="Default (date):" /></td><td><asp:TextBox ID="txtDateTimeDefaultValue" runat="server" /><img id="DatePicker" runat="server" alt="Date" onclick="cSupport.openDatePicker('', 'txtDateTimeDefaultValue')" /></td></tr>
<tr><td><asp:Label ID="lblListDefaultValue" runat="server" Text="Default (choices):" /></td><td><asp:ListBox ID="lbDefaultValue" runat="server" SelectionMode="Multiple" /></td></tr>
<tr><td><asp:Label ID="lblCurrencyDefaultValue" runat="server" Text="Default (currency):" /></td><td><asp:Label ID="lblCurrencySymbol" runat="server" /><asp:TextBox ID="txtCurrencyDefaultValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblNumberOnlyDefaultValue" runat="server" Text="Default (number):" /></td><td><asp:TextBox ID="txtNumberOnlyDefaultValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDefaultTextValue" runat="server" Text="Default link text:" /></td><td><asp:TextBox ID="txtDefaultTextValue" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDefaultUrlValue" runat="server" Text="Default link URL:" /></td><td><asp:TextBox ID="txtDefaultUrlValue" runat="server" /></td></tr>
</table>
<input type="button" id="Submit1" runat="server" value="Cancel" onclick="window.close();" />
<input type="button" id="btnSubmit" runat="server" value="Submit" onserverclick="Submit_OnClick" />
<div id="idDeleteButton" runat="server" visible="false"><input type="button" id="btnDeleteEntry" runat="server" value="Delete" onserverclick="btnDeleteEntry_OnClick" /></div>
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustFieldCollID" runat="server" />
<script type="text/javascript">if (document.getElementById('ddlDefaultValue').options.length == 0) { customFieldOptionsChanged(); }</script>
<script type="text/javascript">
// A collection's list (CustomFieldsIframe) that opened the dialog shows the collection the field was saved in.
function finishOK() { if (window.opener && window.opener.showCustomFieldCollection) { window.opener.showCustomFieldCollection(document.getElementById('txtCustFieldCollID').value); window.close(); } else { cSupport.ViewAction.complete(); } }
</script>
</form>
</body>
</html>
