<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.IntegrationDefinition" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Integration Definition" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Field Mappings" PageViewID="uxPageViewFieldMappings" /></Tabs></telerik:RadTabStrip>
<asp:UpdatePanel ID="uxUpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="uxLabelDefinitionName" runat="server" Text="Definition Name:" />
<asp:TextBox ID="uxTextBoxDefinitionName" runat="server" />
<asp:Label ID="uxLabelConnectionString" runat="server" Text="Connection String:" />
<asp:TextBox ID="uxTextBoxConnectionString" runat="server" />
<asp:Label ID="uxLabelSqlQuery" runat="server" Text="SQL Query:" />
<asp:TextBox ID="uxTextBoxSqlQuery" runat="server" />
<asp:Label ID="uxLabelAuthentication" runat="server" Text="Authentication:" />
<asp:RadioButtonList ID="uxRadioButtonListWindowsAuthentication" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonListWindowsAuthentication_SelectedIndexChanged"><asp:ListItem Value="0">Windows Authentication</asp:ListItem><asp:ListItem Value="1">User Name and Password</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelButtonRefresh" runat="server" Text="Refresh:" />
<asp:Button ID="uxButtonRefresh" runat="server" Text="Refresh" OnClick="uxButton_Refresh_Click" />
<div id="uxDivCredentials" runat="server">
<asp:Label ID="uxLabelUserName" runat="server" Text="User Name:" />
<asp:TextBox ID="uxTextBoxUserName" runat="server" />
<asp:Label ID="uxLabelPassword" runat="server" Text="Password:" />
<asp:TextBox ID="uxTextBoxPassword" runat="server" TextMode="Password" OnPreRender="uxTextBoxPasswordPreRender" />
<asp:HyperLink ID="uxHyperLinkIntegrationPassword" runat="server" Text="Integration Password" />
</div>
<asp:Label ID="uxLabelActive" runat="server" Text="Active:" />
<uc:ToggleButton ID="uxToggleButtonIsActive" runat="server" />
<asp:Label ID="uxLabelSyncInterval" runat="server" Text="Sync Interval:" />
<asp:DropDownList ID="uxDropDownListSyncInterval" runat="server"><asp:ListItem Value="60">Every hour</asp:ListItem><asp:ListItem Value="240">Every 4 hours</asp:ListItem><asp:ListItem Value="720">Every 12 hours</asp:ListItem><asp:ListItem Value="1440">Every day</asp:ListItem></asp:DropDownList>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewFieldMappings" runat="server">
<asp:Panel ID="uxPanel_RequiredFields" runat="server">
<asp:LinkButton ID="uxLinkButton_RefreshColumns" runat="server" OnClick="uxLinkButton_RefreshColumns_Click" Text="Refresh Columns" />
<asp:Label ID="uxLabelNameColumn" runat="server" Text="Name Column:" />
<asp:DropDownList ID="uxDropDownList_RdbName" runat="server" AutoPostBack="true" />
<asp:Label ID="uxLabelTypeMapping" runat="server" Text="Type Mapping:" />
<uc:ToggleButton ID="uxToggleButtonMapType" runat="server" />
<div id="uxDivTypeMapping" runat="server">
<asp:Label ID="uxLabelTypeColumn" runat="server" Text="Type Column:" />
<asp:DropDownList ID="uxDropDownList_RdbType" runat="server" AutoPostBack="true" />
<asp:Label ID="uxLabel_TypeCreate" runat="server" Text="Create Type:" />
<uc:ToggleButton ID="uxToggleButton_CreateType" runat="server" />
</div>
<asp:Label ID="uxLabel_DefaultType" runat="server" Text="Default Type:" />
<asp:DropDownList ID="uxDropDownList_DefaultType" runat="server" />
<asp:Label ID="uxLabelStatusMapping" runat="server" Text="Status Mapping:" />
<uc:ToggleButton ID="uxToggleButtonMapStatus" runat="server" />
<div id="uxDivStatusMapping" runat="server">
<asp:Label ID="uxLabelStatusColumn" runat="server" Text="Status Column:" />
<asp:DropDownList ID="uxDropDownList_RdbStatus" runat="server" AutoPostBack="true" />
<asp:Label ID="uxLabel_StatusCreate" runat="server" Text="Create Status:" />
<uc:ToggleButton ID="uxToggleButton_CreateStatus" runat="server" />
</div>
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultStatus" runat="server" />
<asp:Label ID="uxLabel_MapOwnerSelection" runat="server" Text="Map Owner:" />
<uc:ToggleButton ID="uxToggleButtonMapOwner" runat="server" />
<asp:Label ID="uxLabel_OwnerMapType" runat="server" Text="Owner Map Type:" />
<asp:RadioButtonList ID="uxRadioButtonList_OwnerMapType" runat="server"><asp:ListItem Value="0">None</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_MapOwner" runat="server">
<asp:Label ID="uxLabel_FirstNameMap" runat="server" Text="First Name Map:" />
<asp:DropDownList ID="uxDropDownList_RdbFirstName" runat="server" AutoPostBack="true" />
<asp:Label ID="uxLabel_LastNameMap" runat="server" Text="Last Name Map:" />
<asp:DropDownList ID="uxDropDownList_RdbLastName" runat="server" AutoPostBack="true" />
<asp:Label ID="uxLabel_EmailMap" runat="server" Text="Email Map:" />
<asp:DropDownList ID="uxDropDownList_RdbEmail" runat="server" AutoPostBack="true" />
<div id="uxDivCreateNewCustomer" runat="server">
<asp:Label ID="uxLabel_CreateNewCustomer" runat="server" Text="Create New Customer:" />
<uc:ToggleButton ID="uxToggleButtonCreateNewCustomer" runat="server" />
</div>
<div id="uxDivDefaultOwner" runat="server">
<asp:LinkButton ID="uxLinkButton_DefaultOwner" runat="server" Text="Default Owner" OnClientClick="return pickDefaultOwner();" />
<input type="hidden" id="uxHiddenField_RepOwnerId" runat="server" value="0" />
<input type="hidden" id="uxHiddenField_CustomerOwnerId" runat="server" value="0" />
<asp:Button ID="uxButton_OwnerChange" runat="server" OnClick="uxButton_OwnerChange_Click" Text="Owner Change" />
<asp:Label ID="uxLabel_DefaultCustomerOwner" runat="server" />
<asp:Label ID="uxLabel_DefaultRepOwner" runat="server" />
<asp:LinkButton ID="uxLinkButton_ClearOwner" runat="server" OnClick="uxLinkButton_ClearOwner_Click" Text="Clear Owner" />
</div>
</asp:Panel>
</asp:Panel>
<asp:Panel ID="uxPanel_OptionalFields" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip_Mappings1" runat="server" MultiPageID="uxRadMultiPage_Mappings1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Standard Fields" PageViewID="uxPageViewStandardFields" /><telerik:RadTab Text="Custom Fields" PageViewID="uxPageViewCustomFields" /><telerik:RadTab Text="Synchronization" PageViewID="uxPageViewSynchronization" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage_Mappings1" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewStandardFields" runat="server">
<asp:Label ID="uxLabel_SqlColumns" runat="server" Text="SQL Columns" />
<asp:Label ID="uxLabel_cSupportColumns" runat="server" Text="c.Support Columns" />
<asp:Label ID="uxLabel_Mapping" runat="server" Text="Mapping" />
<asp:ListBox ID="uxListBox_RdbColumns" runat="server" />
<asp:ListBox ID="uxListBox_cSupportColumns" runat="server" />
<asp:Button ID="uxButton_MoveRight" runat="server" OnClick="uxButton_MoveRight_Click" Text="Move Right" />
<asp:Button ID="uxButton_MoveLeft" runat="server" OnClick="uxButton_MoveLeft_Click" Text="Move Left" />
<asp:ListBox ID="uxListBox_MappedColumns" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomFields" runat="server">
<asp:Label ID="uxLabel_CustomSqlColumns" runat="server" Text="Custom SQL Columns" />
<asp:Label ID="uxLabel_CustomFieldColumns" runat="server" Text="Custom Field Columns" />
<asp:Label ID="uxLabel_CustomMapping" runat="server" Text="Custom Mapping" />
<asp:ListBox ID="uxListBox_CustomFieldRdbColumns" runat="server" />
<asp:ListBox ID="uxListBox_CustomFieldColumns" runat="server" />
<asp:Button ID="uxButton_CustomFieldMoveRight" runat="server" OnClick="uxButton_CustomFieldMoveRight_Click" Text="Custom Field Move Right" />
<asp:Button ID="uxButton_CustomFieldMoveLeft" runat="server" OnClick="uxButton_CustomFieldMoveLeft_Click" Text="Custom Field Move Left" />
<asp:ListBox ID="uxListBox_CustomFieldMappedColumns" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewSynchronization" runat="server">
<asp:CheckBoxList ID="uxCheckBoxList_Synchronization" runat="server"><asp:ListItem Value="1">Name</asp:ListItem><asp:ListItem Value="2">Type</asp:ListItem><asp:ListItem Value="4">Owner</asp:ListItem><asp:ListItem Value="8">Location</asp:ListItem><asp:ListItem Value="16">Status</asp:ListItem><asp:ListItem Value="32">Warranty End Date</asp:ListItem><asp:ListItem Value="64">Maintenance End Date</asp:ListItem><asp:ListItem Value="128">Synchronization Key</asp:ListItem><asp:ListItem Value="256">Lease End Date</asp:ListItem></asp:CheckBoxList>
</telerik:RadPageView></telerik:RadMultiPage>
</asp:Panel>
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Button ID="uxButton_SaveDefinition" runat="server" Text="Save Definition" OnClick="uxButton_Save_Click" />
<div id="uxDiv_Scan" runat="server">
<asp:Button ID="uxButton_RunSync" runat="server" OnClick="uxButton_RunSync_Click" Text="Run Sync" />
</div>
<asp:Button ID="uxButton_CancelDefinition" runat="server" OnClick="uxButton_CancelDefinition_Click" Text="Cancel Definition" />
<script type="text/javascript">
// The user name and password (uxDivCredentials) are hidden while Windows authentication is chosen;
// IntegrationDefinition.aspx.cs runs hideCredentials(true|false) when the choice changes, and the page starts
// from the stored choice.
function hideCredentials(hide) {
	var credentials = document.querySelector('[id$="_uxDivCredentials"]');
	if (credentials) { credentials.style.display = hide ? 'none' : ''; }
}
// Default Owner: as the owner type chosen, the customer chosen in the customer picker (its returnCustomerOrRep) goes
// to uxHiddenField_CustomerOwnerId, or the rep chosen in the rep picker (its selectSupportRep) to uxHiddenField_RepOwnerId,
// and Owner Change shows the owner's name.
function pickDefaultOwner() {
	var rep = document.querySelector('[id$="_uxRadioButtonList_OwnerMapType_1"]').checked;
	function owner(id) { document.querySelector(rep ? '[id$="_uxHiddenField_RepOwnerId"]' : '[id$="_uxHiddenField_CustomerOwnerId"]').value = id; document.querySelector('[id$="_uxButton_OwnerChange"]').click(); }
	window.cSupportReturn = function (type, id) { owner(id); };
	window.setDefaultOwner = function (id) { owner(id); };
	cSupport.openWindow(cSupportRoot + (rep ? 'Configuration/Options/dialogs/SelectSupportRep.aspx' : 'Common/dialogs/SelectCustomer.aspx?source=config'), rep ? 500 : 750, rep ? 450 : 550, null);
	return false;
}
(function () {
	function init() {
		var windows = document.querySelector('[id$="_uxRadioButtonListWindowsAuthentication_0"]');
		if (windows) { hideCredentials(windows.checked); }
	}
	if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', init); } else { init(); }
})();
</script>
</asp:Content>
