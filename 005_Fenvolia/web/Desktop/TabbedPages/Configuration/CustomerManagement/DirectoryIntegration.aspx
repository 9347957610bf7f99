<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.DirectoryIntegration" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Directory Integration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<fw:FenvoliaDialog ID="uxDialog_RetrievingAttributes" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Active Directory" PageViewID="uxPageView_ActiveDirectory" /><telerik:RadTab Text="LDAP" PageViewID="uxPageView_Ldap" /><telerik:RadTab Text="Domino Directory" PageViewID="uxPageView_DominoDirectory" /><telerik:RadTab Text="Microsoft CRM" PageViewID="uxPageView_MicrosoftCRM" /><telerik:RadTab Text="Other RDB" PageViewID="uxPageView_OtherRDB" /><telerik:RadTab Text="Advanced" PageViewID="uxPageView_Advanced" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_ActiveDirectory" runat="server">
<asp:UpdatePanel ID="updatePanel_AD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HyperLink ID="uxHyperLinkHelp" runat="server" Text="Help" />
<telerik:RadToolTip ID="uxRadToolTipHelp" runat="server" />
<table><tr id="uxtr_AdDefinitions1" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_Create" runat="server" OnClick="uxLinkButton_Create_Click" Text="Create" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
</td></tr></table>
<table><tr id="uxtr_AdDefinitions2" runat="server"><td>
<fw:FenvoliaGridView ID="uxGridView_AdDefinitions" DataSourceID="uxObjectDataSource_AdDefinitions" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Label"><ItemTemplate><asp:LinkButton ID="uxLinkButton_LabelItemTemplate" runat="server" Text='<%# Eval("Label") %>' CommandArgument='<%# Eval("Identifier") %>' OnCommand="uxLinkButton_LabelItemTemplate_Command" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="SearchRoot" HeaderText="Search Root" SortExpression="SearchRoot" />
<asp:CheckBoxField DataField="EudEnabled" HeaderText="Customer Desktop Access" SortExpression="EudEnabled" />
<asp:CheckBoxField DataField="Active" HeaderText="Active" SortExpression="Active" />
<asp:CheckBoxField DataField="SynchronizeGroups" HeaderText="Synchronize Groups" SortExpression="SynchronizeGroups" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AdDefinitions" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.DirectoryIntegration" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AdDefinitions_Selecting" />
</td></tr></table>
<table><tr id="uxTr_AdDetails" runat="server" visible="false"><td>
<table><tr id="uxTableRow_AdEudAccess" runat="server"><td>
<asp:Label ID="lblADNewCustomerEudAccessEnabled" runat="server" Text="AD New Customer EUD Access Enabled:" />
<input type="radio" id="rblADNewCustomerEudAccessEnabledYes" name="ADNewCustomerEudAccess" runat="server" />Yes
<input type="radio" id="rblADNewCustomerEudAccessEnabledNo" name="ADNewCustomerEudAccess" runat="server" />No
</td></tr></table>
<asp:Label ID="uxLabel_SyncGroups" runat="server" Text="Sync Groups:" />
<asp:RadioButtonList ID="uxRadioButtonList_SyncGroups" runat="server" />
<asp:Label ID="uxLabel_AdLabel" runat="server" Text="AD Label:" />
<asp:TextBox ID="uxTextBox_AdLabel" runat="server" />
<asp:Label ID="lblSearchRoot" runat="server" Text="Search Root:" />
<asp:TextBox ID="tbSearchRoot" runat="server" />
<asp:Label ID="lblSearchFilter" runat="server" Text="Search Filter:" />
<asp:TextBox ID="tbSearchFilter" runat="server" />
<asp:Label ID="uxLabel_Active" runat="server" Text="Active:" />
<asp:RadioButtonList ID="uxRadioButtonList_Active" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_Active_SelectedIndexChanged" />
<asp:Label ID="uxLabel_Threshold" runat="server" Text="Threshold:" />
<asp:DropDownList ID="uxDropDownList_Threshold" runat="server"><asp:ListItem Value="60">Every hour</asp:ListItem><asp:ListItem Value="240">Every 4 hours</asp:ListItem><asp:ListItem Value="720">Every 12 hours</asp:ListItem><asp:ListItem Value="1440">Every day</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblAuth" runat="server" Text="Authentication" />
<asp:Label ID="lblUsername" runat="server" Text="Username:" />
<asp:TextBox ID="tbUsername" runat="server" />
<asp:Label ID="lblPassword" runat="server" Text="Password:" />
<asp:TextBox ID="uxTextBox_Password" runat="server" TextMode="Password" />
<asp:HyperLink ID="hlADSyncPassword" runat="server" Text="AD Sync Password" />
</td></tr></table>
<table><tr id="uxTr_DetailsButtons" runat="server" visible="false"><td>
<asp:Button ID="uxButton_SaveDefinition" runat="server" OnClick="uxButton_SaveDefinition_Click" Text="Save Definition" />
<div id="uxDiv_Scan" runat="server">
<asp:Button ID="uxButton_RunScan" runat="server" OnClick="uxButton_RunScan_Click" Text="Run Scan" />
</div>
<asp:Button ID="uxButton_CancelDefinition" runat="server" OnClick="uxButton_CancelDefinition_Click" Text="Cancel Definition" />
</td></tr></table>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Ldap" runat="server">
<asp:UpdatePanel ID="updatePanel_Ldap" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<table><tr id="uxtr_LdapDefinitions1" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_LdapCreate" runat="server" OnClick="uxLinkButton_LdapCreate_Click" Text="Create" />
<asp:LinkButton ID="uxLinkButton_LdapDelete" runat="server" OnClick="uxLinkButton_LdapDelete_Click" Text="Delete" />
</td></tr></table>
<table><tr id="uxtr_LdapDefinitions2" runat="server"><td>
<fw:FenvoliaGridView ID="uxGridView_LdapDefinitions" DataSourceID="uxObjectDataSource_LdapDefinitions" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Label"><ItemTemplate><asp:LinkButton ID="uxLinkButton_LdapLabelItemTemplate" runat="server" Text='<%# Eval("Label") %>' CommandArgument='<%# Eval("Identifier") %>' OnCommand="uxLinkButton_LdapLabelItemTemplate_Command" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Server" HeaderText="Server" SortExpression="Server" />
<asp:BoundField DataField="SearchRoot" HeaderText="Search Root" SortExpression="SearchRoot" />
<asp:CheckBoxField DataField="EudEnabled" HeaderText="Customer Desktop Access" SortExpression="EudEnabled" />
<asp:CheckBoxField DataField="Active" HeaderText="Active" SortExpression="Active" />
<asp:CheckBoxField DataField="UseSsl" HeaderText="Use SSL" SortExpression="UseSsl" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_LdapDefinitions" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.DirectoryIntegration" SelectMethod="LdapSelect" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_LdapDefinitions_Selecting" />
</td></tr></table>
<table><tr id="uxTr_LdapDetails" runat="server" visible="false"><td>
<table><tr id="uxTableRow_LdapEudAccess" runat="server"><td>
<asp:Label ID="lblLdapNewCustomerEudAccessEnabled" runat="server" Text="LDAP New Customer EUD Access Enabled:" />
<input type="radio" id="rblLdapNewCustomerEudAccessEnabledYes" name="LdapNewCustomerEudAccess" runat="server" />Yes
<input type="radio" id="rblLdapNewCustomerEudAccessEnabledNo" name="LdapNewCustomerEudAccess" runat="server" />No
</td></tr></table>
<asp:Label ID="uxLabel_LdapLabel" runat="server" Text="LDAP Label:" />
<asp:TextBox ID="uxTextBox_LdapLabel" runat="server" />
<asp:Label ID="lblLdapServer" runat="server" Text="LDAP Server:" />
<asp:TextBox ID="tbLdapServer" runat="server" />
<asp:Label ID="lblLdapSearchRoot" runat="server" Text="LDAP Search Root:" />
<asp:TextBox ID="tbLdapSearchRoot" runat="server" />
<asp:Label ID="lblLdapSearchFilter" runat="server" Text="LDAP Search Filter:" />
<asp:TextBox ID="tbLdapSearchFilter" runat="server" />
<asp:Label ID="lblUseSsl" runat="server" Text="Use SSL:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseSsl" runat="server" />
<asp:LinkButton ID="uxLinkButton_RefreshFields" runat="server" OnClick="uxLinkButton_RefreshFields_Click" Text="Refresh Fields" />
<telerik:RadTabStrip ID="uxRadTabStrip_Mappings" runat="server" MultiPageID="uxRadMultiPageMappings" SelectedIndex="0"><Tabs><telerik:RadTab Text="Standard Fields" PageViewID="uxPageView_StandardFields" /><telerik:RadTab Text="Custom Fields" PageViewID="uxPageView_CustomFields" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPageMappings" runat="server"><telerik:RadPageView ID="uxPageView_StandardFields" runat="server">
<asp:Label ID="uxLabel_LdapColumns" runat="server" Text="LDAP Columns" />
<asp:Label ID="uxLabel_cSupportColumns" runat="server" Text="c.Support Columns" />
<asp:Label ID="uxLabel_Mapping" runat="server" Text="Mapping" />
<asp:ListBox ID="uxListBox_LdapColumns" runat="server" />
<asp:ListBox ID="uxListBox_cSupportColumns" runat="server"><asp:ListItem Value="LNAME">LNAME</asp:ListItem><asp:ListItem Value="FNAME">FNAME</asp:ListItem><asp:ListItem Value="EMAIL">EMAIL</asp:ListItem><asp:ListItem Value="SYNC_KEY">SYNC_KEY</asp:ListItem></asp:ListBox>
<asp:Button ID="uxButton_MoveRight" runat="server" OnClick="uxButton_MoveRight_Click" Text="Move Right" />
<asp:Button ID="uxButton_MoveLeft" runat="server" OnClick="uxButton_MoveLeft_Click" Text="Move Left" />
<asp:ListBox ID="uxListBox_MappedColumns" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:Label ID="uxLabel_CustomSqlColumns" runat="server" Text="LDAP Columns" />
<asp:Label ID="uxLabel_CustomFieldColumns" runat="server" Text="Custom Field Columns" />
<asp:Label ID="uxLabel_CustomMapping" runat="server" Text="Custom Mapping" />
<asp:ListBox ID="uxListBox_CustomFieldLdapColumns" runat="server" />
<asp:ListBox ID="uxListBox_CustomFieldColumns" runat="server" />
<asp:Button ID="uxButton_CustomFieldMoveRight" runat="server" OnClick="uxButton_CustomFieldMoveRight_Click" Text="Custom Field Move Right" />
<asp:Button ID="uxButton_CustomFieldMoveLeft" runat="server" OnClick="uxButton_CustomFieldMoveLeft_Click" Text="Custom Field Move Left" />
<asp:ListBox ID="uxListBox_CustomFieldMappedColumns" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="uxLabel_LdapActive" runat="server" Text="LDAP Active:" />
<asp:RadioButtonList ID="uxRadioButtonList_LdapActive" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_LdapActive_SelectedIndexChanged" />
<asp:Label ID="uxLabel_LdapThreshold" runat="server" Text="LDAP Threshold:" />
<asp:DropDownList ID="uxDropDownList_LdapThreshold" runat="server"><asp:ListItem Value="60">Every hour</asp:ListItem><asp:ListItem Value="240">Every 4 hours</asp:ListItem><asp:ListItem Value="720">Every 12 hours</asp:ListItem><asp:ListItem Value="1440">Every day</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblLdapAuth" runat="server" Text="LDAP Authentication" />
<asp:Label ID="lblLdapUsername" runat="server" Text="LDAP Username:" />
<asp:TextBox ID="tbLdapUsername" runat="server" />
<asp:Label ID="lblLdapPassword" runat="server" Text="LDAP Password:" />
<asp:TextBox ID="uxTextBox_LdapPassword" runat="server" OnPreRender="uxTextBox_LdapPassword_PreRender" TextMode="Password" />
<asp:HyperLink ID="hlLdapSyncPassword" runat="server" Text="LDAP Sync Password" />
</td></tr></table>
<table><tr id="uxTr_LdapDetailsButtons" runat="server" visible="false"><td>
<asp:Button ID="uxButton_LdapSaveDefinition" runat="server" OnClick="uxButton_LdapSaveDefinition_Click" Text="Ldap Save Definition" />
<div id="uxDiv_LdapScan" runat="server">
<asp:Button ID="uxButton_LdapRunScan" runat="server" OnClick="uxButton_LdapRunScan_Click" Text="Ldap Run Scan" />
</div>
<asp:Button ID="uxButton_LdapCancelDefinition" runat="server" OnClick="uxButton_LdapCancelDefinition_Click" Text="Ldap Cancel Definition" />
</td></tr></table>
<asp:HiddenField ID="uxHiddenField_LdapIdentifier" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_DominoDirectory" runat="server">
<asp:Label ID="lblNabEnable" runat="server" Text="NAB Enable:" />
<input type="radio" id="rblNabEnableYes" name="NABEnable" runat="server" onclick="doRadioClicked('NAB', true)" />
<asp:Label ID="uxLabel_NabEnabledYes" runat="server" Text="Yes" />
<input type="radio" id="rblNabEnableNo" name="NABEnable" runat="server" onclick="doRadioClicked('NAB', false)" />
<asp:Label ID="uxLabel_NabEnabledNo" runat="server" Text="No" />
<asp:Label ID="lblNabSearchRoot" runat="server" Text="NAB Search Root:" />
<asp:TextBox ID="tbNabSearchRoot" runat="server" />
<asp:Label ID="lblNabAuth" runat="server" Text="NAB Authentication" />
<asp:Label ID="lblNabUsername" runat="server" Text="NAB Username:" />
<asp:TextBox ID="tbNabUsername" runat="server" />
<asp:Label ID="lblNabPassword" runat="server" Text="NAB Password:" />
<asp:HyperLink ID="hlNabSyncPassword" runat="server" Text="NAB Sync Password" NavigateUrl="javascript:cSupport.openChangePassword('../../../../Common', 'NABSyncPassword', 0, 0);" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_MicrosoftCRM" runat="server">
<asp:Label ID="Label1" runat="server" Text="CRM Enable:" />
<input type="radio" id="rblCRMenableYes" name="CRMEnable" runat="server" onclick="doRadioClicked('CRM', true)" />
<asp:Label ID="uxLabel_CRMEnabledYes" runat="server" Text="Yes" />
<input type="radio" id="rblCRMenableNo" name="CRMEnable" runat="server" onclick="doRadioClicked('CRM', false)" />
<asp:Label ID="uxLabel_CRMEnabledNo" runat="server" Text="No" />
<asp:Label ID="lblCRMServer" runat="server" Text="CRM Server:" />
<asp:TextBox ID="txtCRMServer" runat="server" />
<asp:Label ID="lblCRMDatabase" runat="server" Text="CRM Database:" />
<asp:TextBox ID="txtCRMDatabase" runat="server" />
<asp:Label ID="lblCRMSQLUsername" runat="server" Text="CRM SQL Username:" />
<asp:TextBox ID="txtCRMSQLUsername" runat="server" />
<asp:Label ID="lblCRMSQLPassword" runat="server" Text="CRM SQL Password:" />
<asp:HyperLink ID="hlCRMSQLPassword" runat="server" Text="CRM SQL Password" NavigateUrl="javascript:cSupport.openChangePassword('../../../../Common', 'CRMSQLPassword', 0, 0);" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_OtherRDB" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_RDB" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="Label2" runat="server" Text="RDB Enable:" />
<input type="radio" id="rblRdbEnableYes" name="RDBEnable" runat="server" onclick="doRadioClicked('RDB', true)" />
<asp:Label ID="uxLabel_RDBEnabledYes" runat="server" Text="Yes" />
<input type="radio" id="rblRdbEnableNo" name="RDBEnable" runat="server" onclick="doRadioClicked('RDB', false)" />
<asp:Label ID="uxLabel_RDBEnabledNo" runat="server" Text="No" />
<table><tr id="uxTableRow_RdbEudAccess" runat="server"><td>
<asp:Label ID="uxLabelOtherRDBEnableEUD" runat="server" Text="Other RDB Enable EUD:" />
<input type="radio" id="uxRadioButton_OtherRDBEudAccessEnabledYes" name="OtherRDBEudAccess" runat="server" />Yes
<input type="radio" id="uxRadioButton_OtherRDBEudAccessEnabledNo" name="OtherRDBEudAccess" runat="server" />No
</td></tr></table>
<asp:Label ID="lblRdbConnectionString" runat="server" Text="RDB Connection String:" />
<asp:TextBox ID="txtRdbConnectionString" runat="server" />
<asp:Label ID="lblRdbSqlQuery" runat="server" Text="RDB SQL Query:" />
<asp:TextBox ID="txtRdbSqlQuery" runat="server" />
<asp:LinkButton ID="uxLinkButton_RDBRefreshColumns" runat="server" OnClick="btnRefreshColumns_ServerClick" Text="Refresh Columns" />
<telerik:RadTabStrip ID="uxRadTabStrip_RDBMappings" runat="server" MultiPageID="uxRadMultiPageRDBMappings" SelectedIndex="0"><Tabs><telerik:RadTab Text="Standard Fields" PageViewID="uxRadPageView_RDBStdFields" /><telerik:RadTab Text="Custom Fields" PageViewID="uxRadPageView_RDBCustomFields" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPageRDBMappings" runat="server"><telerik:RadPageView ID="uxRadPageView_RDBStdFields" runat="server">
<asp:Label ID="lblSqlColumns" runat="server" Text="SQL Columns" />
<asp:Label ID="lblcSupportColumns" runat="server" Text="c.Support Columns" />
<asp:Label ID="lblMapping" runat="server" Text="Mapping" />
<asp:ListBox ID="lstSqlColumns" runat="server" />
<asp:ListBox ID="lstcSupportColumns" runat="server" />
<asp:ListBox ID="lstMappedColumns" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxRadPageView_RDBCustomFields" runat="server">
<asp:Label ID="Label3" runat="server" Text="SQL Columns" />
<asp:Label ID="Label6" runat="server" Text="Custom Fields" />
<asp:Label ID="Label7" runat="server" Text="Mapping" />
<asp:ListBox ID="lstSqlColumns_CustomTab" runat="server" />
<asp:ListBox ID="lstRBDCustomFields" runat="server" />
<asp:ListBox ID="lstRDBCustomFieldMappedColumns" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Advanced" runat="server">
<fw:FenvoliaDataGrid ID="viwSyncOrder" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SYNC_ORDER" RowClick="openSyncPosition" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:HiddenField ID="uxHiddenField_HideMainSaveAD" runat="server" />
<asp:HiddenField ID="uxHiddenField_HideMainSaveLDAP" runat="server" />
<asp:UpdatePanel ID="updatePanels_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
<input type="hidden" id="txtSqlColumnList" runat="server" />
<input type="hidden" id="txtcSupportColumnList" runat="server" />
<input type="hidden" id="txtMappedColumnList" runat="server" />
<input type="hidden" id="txtSqlColumns_CustomTabColumnList" runat="server" />
<input type="hidden" id="txtRDBCustomFieldMappedColumnList" runat="server" />
<input type="hidden" id="txtRBDCustomFieldsColumnList" runat="server" />
<script type="text/javascript">
// Directory integration (DirectoryIntegration.aspx.cs names these). Each of the Domino directory
// (NAB), Microsoft CRM and other database (RDB) synchronizations is turned on or off by its Yes/No
// pair, and its fields follow: a text box of a synchronization that is off can't be edited (it is
// still posted), its lists are disabled and its links hidden.
var directorySyncFields = {
	NAB: ['tbNabSearchRoot', 'tbNabUsername', 'hlNabSyncPassword'],
	CRM: ['txtCRMServer', 'txtCRMDatabase', 'txtCRMSQLUsername', 'hlCRMSQLPassword'],
	RDB: ['uxRadioButton_OtherRDBEudAccessEnabledYes', 'uxRadioButton_OtherRDBEudAccessEnabledNo', 'txtRdbConnectionString', 'txtRdbSqlQuery',
		'uxLinkButton_RDBRefreshColumns', 'lstSqlColumns', 'lstcSupportColumns', 'lstMappedColumns', 'lstSqlColumns_CustomTab', 'lstRBDCustomFields', 'lstRDBCustomFieldMappedColumns']
};
var directorySyncRadios = { NAB: 'rblNabEnable', CRM: 'rblCRMenable', RDB: 'rblRdbEnable' };
// A source of the synchronization order opens in its position dialog, which reloads this page once saved.
function openSyncPosition(id) { cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/EditCustomerSyncPosition.aspx?ID=' + encodeURIComponent(id), 400, 200, null); }
function directoryField(id) { return document.querySelector('[id$="_' + id + '"]'); }
function doRadioClicked(sync, enabled) {
	var radio = directoryField(directorySyncRadios[sync] + (enabled ? 'Yes' : 'No')), ids = directorySyncFields[sync];
	if (radio) { radio.checked = true; }
	for (var i = 0; i < ids.length; i++) {
		var el = directoryField(ids[i]);
		if (!el) { continue; }
		if (el.tagName == 'A') { el.style.display = enabled ? '' : 'none'; }
		else if (el.tagName == 'INPUT' && el.type == 'text') { el.readOnly = !enabled; el.style.backgroundColor = enabled ? '' : '#EEEEEE'; }
		else { el.disabled = !enabled; }
	}
}
// The main Save button is hidden while a definition of the Active Directory ('tab1') or LDAP
// ('tab2') tab is being created or edited, which has its own Save, and shown again after.
function Hide_Main_Save_Button(tab) {
	var save = directoryField('btnSave');
	if (save) { save.style.display = 'none'; }
}
function Show_Main_Save_Button() {
	var save = directoryField('btnSave');
	if (save) { save.style.display = ''; }
}
// Refresh Columns reads the columns of the other database's query: it needs the connection string
// and the query.
function IsValidDatasource() {
	var msg = '';
	if (directoryField('txtRdbConnectionString').value.replace(/^\s+|\s+$/g, '') == '') { msg += 'Connection String.\n'; }
	if (directoryField('txtRdbSqlQuery').value.replace(/^\s+|\s+$/g, '') == '') { msg += 'SQL Query.\n'; }
	if (msg) { alert('Complete the following fields:\n\n' + msg); }
	return msg == '';
}
// Before a save the column lists of the other database's mapping go to the hidden fields that the
// server reads ("a,b,c"): its unmapped source and c.Support columns, and the mapped pairs
// ("SOURCE -> DEST"), standard and custom-field ones together; the custom-field lists too.
function SaveColumnLists() {
	var lists = {
		txtSqlColumnList: ['lstSqlColumns'], txtcSupportColumnList: ['lstcSupportColumns'], txtMappedColumnList: ['lstMappedColumns', 'lstRDBCustomFieldMappedColumns'],
		txtSqlColumns_CustomTabColumnList: ['lstSqlColumns_CustomTab'], txtRDBCustomFieldMappedColumnList: ['lstRDBCustomFieldMappedColumns'], txtRBDCustomFieldsColumnList: ['lstRBDCustomFields']
	};
	for (var field in lists) {
		var values = [];
		for (var i = 0; i < lists[field].length; i++) {
			var list = directoryField(lists[field][i]);
			for (var j = 0; list && j < list.options.length; j++) { values.push(list.options[j].value); }
		}
		var hidden = directoryField(field);
		if (hidden) { hidden.value = values.join(','); }
	}
	return true;
}
</script>
</asp:Content>
