<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceCatalogManagement.ServiceCatalogPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Catalog Page" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/GroupAccessDialog.ascx" TagPrefix="uc" TagName="GroupAccessDialog" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:GroupAccessDialog ID="uxGroupAccessDialog" runat="server" OnAddRemoveCompleted="uxGroupAccessDialog_AddRemoveCompleted" />
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_Dependencies" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Dependencis" runat="server" UpdateMode="Conditional"><ContentTemplate>
<asp:LinkButton ID="uxLinkButton_UpdateDependencies" runat="server" OnClick="uxLinkButton_UpdateDependencies_Click" Text="Update Dependencies" />
<div id="uxDiv_AddRemoveDependencies" runat="server">
<asp:LinkButton ID="uxLinkButton_AddDependency" runat="server" Text="Add Dependency" />
<asp:LinkButton ID="uxLinkButton_DeleteDependency" runat="server" OnClick="uxLinkButton_DeleteDependency_Click" Text="Delete Dependency" />
</div>
<fw:FenvoliaGridView ID="uxGridView_Dependencies" DataSourceID="uxObjectDataSource_Dependencies" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" />
<asp:ObjectDataSource ID="uxObjectDataSource_Dependencies" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceCatalogManagement.ServiceCatalogPage" SelectMethod="uxObjectDataSource_Dependencies_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Dependencies_Selecting" />
<fw:FenvoliaGridView ID="uxGridView_Dependees" DataSourceID="uxObjectDataSource_Dependees" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" />
<asp:ObjectDataSource ID="uxObjectDataSource_Dependees" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceCatalogManagement.ServiceCatalogPage" SelectMethod="uxObjectDataSource_Dependees_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Dependees_Selecting" />
</ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButton_ApplyDependencies" runat="server" OnClick="uxButton_ApplyDependencies_Click" Text="Apply Dependencies" />
<asp:Button ID="uxButton_CancelDependencies" runat="server" OnClick="uxButton_CancelDependencies_Click" />
</fw:FenvoliaDialog>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectAssociatedConfigurationItem" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_AssociatedConfigurationItemDialog" runat="server"><ContentTemplate>
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
</ContentTemplate><Triggers><asp:PostBackTrigger ControlID="uxConfigurationItemSelect$uxGridView_ConfigurationItems" /></Triggers></asp:UpdatePanel>
<asp:Button ID="uxButton_ClearSelectedConfigurationItem" runat="server" OnClick="uxButton_ClearSelectedConfigurationItem_Click" Text="Clear Selected Configuration Item" />
<asp:Button ID="uxButton_CancelConfigurationItemSelection" runat="server" Text="Cancel Configuration Item Selection" />
</fw:FenvoliaDialog>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddServiceCatalogEntryImage" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:Label ID="uxLabel_ImageFile" runat="server" Text="Image File:" />
<asp:FileUpload ID="uxFileUpload_Image" runat="server" />
<asp:Button ID="uxButton_SaveImage" runat="server" ValidationGroup="Image" OnClick="uxButton_SaveImage_Click" Text="Save Image" />
<asp:Button ID="uxButton_CancelImage" runat="server" Text="Cancel Image" />
<asp:ValidationSummary ID="uxValidation_Summary" runat="server" />
<asp:RegularExpressionValidator ID="uxValidator_FileTypes" runat="server" ControlToValidate="uxFileUpload_Image" ValidationGroup="Image" ValidationExpression=".+\.([Gg][Ii][Ff]|[Xx][Bb][Mm]|[Xx][Pp][Mm]|[Pp][Nn][Gg]|[Ii][Ee][Ff]|[Jj][Pp][Ee]?[Gg]|[Jj][Pp][Ee]|[Tt][Ii][Ff][Ff]?|[Rr][Gg][Bb]|[Gg]3[Ff]|[Xx][Ww][Dd]|[Pp][Ii][Cc][Tt]|[Pp][PpGgBbNn][Mm]|[Bb][Mm][Pp]|[Rr][Aa][Ss]|[Pp][Cc][Dd]|[Cc][Gg][Mm]|[Mm][Ii][Ll]|[Cc][Aa][Ll]|[Ff][Ii][Ff]|[Dd][Ss][Ff]|[Cc][Mm][Xx]|[Ww][Ii]|[Dd][Ww][Gg]|[Dd][Xx][Ff]|[Ss][Vv][Ff])" Display="Dynamic" ErrorMessage="*" />
</fw:FenvoliaDialog>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ServiceCatalogEntries" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:Label ID="uxLabel_Position" runat="server" Text="Position:" />
<asp:DropDownList ID="uxDropDownList_Position" runat="server" />
<asp:LinkButton ID="uxLinkButton_CatalogGroupAccess" runat="server" OnClick="uxLinkButton_CatalogGroupAccess_Click" Text="Catalog Group Access" />
<asp:Label ID="uxLabel_RootServiceCatalogEntries" runat="server" Text="Root Service Catalog Entries:" />
<asp:DropDownList ID="uxDropDownList_RootServiceCatalogEntries" runat="server" DataTextField="Name" DataValueField="Identifier" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_RootServiceCatalogEntries_SelectedIndexChanged" />
<asp:LinkButton ID="uxLinkButton_New" runat="server" OnClick="uxLinkButton_New_Click" Text="New" />
<asp:Label ID="uxLabel_Separator1" runat="server" Text="|" />
<asp:LinkButton ID="uxLinkButton_ExpandAll" runat="server" OnClick="uxLinkButton_ExpandAll_Click" Text="Expand All" />
<asp:Label ID="uxLabel_Separator2" runat="server" Text="|" />
<asp:LinkButton ID="uxLinkButton_CollapseAll" runat="server" OnClick="uxLinkButton_CollapseAll_Click" Text="Collapse All" />
<asp:PlaceHolder ID="uxPlaceHolder_NodeActions" runat="server">
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClick="uxLinkButton_Add_Click" Text="Add" />
<asp:Label ID="uxLabel_Separator3" runat="server" Text="|" />
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" OnClick="uxLinkButton_Edit_Click" Text="Edit" />
<asp:Label ID="uxLabel_Separator4" runat="server" Text="|" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
</asp:PlaceHolder>
<telerik:RadTreeView ID="uxRadTreeView_Configure" runat="server" DataTextField="Name" DataValueField="Identifier" DataFieldID="Identifier" DataFieldParentID="ParentID" OnContextMenuItemClick="uxRadTreeView_Configure_ContextMenuItemClick" OnNodeClick="uxRadTreeView_Configure_NodeClick" OnNodeDataBound="uxRadTreeView_Configure_NodeDataBound"><NodeTemplate><asp:Label ID="uxLabel_uxRadTreeView_Configure_NodeTemplate" runat="server" /><asp:Image ID="uxImage_uxRadTreeView_Configure_NodeTemplate" runat="server" /><asp:Image ID="uxImage_uxRadTreeView_GroupAccess_NodeTemplate" runat="server" /></NodeTemplate></telerik:RadTreeView>
<telerik:RadTreeViewContextMenu ID="uxRadTreeViewContextMenu_MainContextMenu" runat="server" />
<div id="uxDiv_EditEntry" runat="server" visible="false">
<asp:Label ID="uxLabel_EditName" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_EditName" runat="server" />
<asp:ImageButton ID="uxImageButton_NameSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Name');" />
<telerik:RadSpell ID="uxRadSpell_Name" runat="server" ControlToCheck="uxTextBox_EditName" ButtonType="None" />
<asp:Label ID="uxLabel_EditNameView" runat="server" />
<div id="uxDiv_IsPlaceHolder" runat="server">
<asp:Label ID="uxLabel_EditIsPlaceHolder" runat="server" Text="Is Place Holder:" />
<asp:RadioButtonList ID="uxRadioButtonList_EditIsPlaceHolder" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EditIsPlaceHolderView" runat="server" />
</div>
<div id="uxDiv_IsLink" runat="server">
<asp:Label ID="uxLabel_EditIsLink" runat="server" Text="Is Link:" />
<asp:RadioButtonList ID="uxRadioButtonList_EditIsLink" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EditIsLinkView" runat="server" />
</div>
<div id="uxDiv_Link" runat="server">
<asp:Label ID="uxLabel_EditLink" runat="server" Text="Link:" />
<asp:TextBox ID="uxTextBox_EditLink" runat="server" />
<asp:Label ID="uxLabel_EditLinkView" runat="server" />
</div>
<div id="uxDiv_TemplateType" runat="server">
<asp:Label ID="uxLabel_EditTemplate" runat="server" Text="Template:" />
<asp:RadioButtonList ID="uxRadioButtonList_EditTemplate" runat="server" onclick="uxRadioButtonList_EditTemplate_Changed()"><asp:ListItem Value="0">Change Template</asp:ListItem><asp:ListItem Value="1">Purchase Template</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EditTemplateView" runat="server" />
</div>
<div id="uxDiv_Templates" runat="server">
<asp:Label ID="uxLabel_EditSelectedTemplate" runat="server" Text="Selected Template:" />
<asp:DropDownList ID="uxDropDownList_ChangeTemplates" runat="server" DataTextField="Name" DataValueField="Identifier" />
<asp:DropDownList ID="uxDropDownList_PurchaseTemplates" runat="server" DataTextField="Name" DataValueField="Identifier" />
<asp:Label ID="uxLabel_EditSelectedTemplateView" runat="server" />
</div>
<asp:PlaceHolder ID="uxPlaceHolder_RequiredRadio" runat="server">
<asp:Label ID="uxLabel_EditRequired" runat="server" Text="Required:" />
<asp:RadioButtonList ID="uxRadioButtonList_EditRequired" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EditRequiredView" runat="server" />
<div id="uxDiv_IsRadioButton" runat="server">
<asp:Label ID="uxLabel_EditIsRadioButton" runat="server" Text="Is Radio Button:" />
<asp:RadioButtonList ID="uxRadioButtonList_EditIsRadioButton" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EditIsRadioButtonView" runat="server" />
</div>
</asp:PlaceHolder>
<asp:Label ID="uxLabel_EditEntryImage" runat="server" Text="Entry Image:" />
<asp:Image ID="uxImage_EntryImage" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddEntryImage" runat="server" Text="Add Entry Image" OnClientClick="return openServiceCatalogDialog('uxFenvoliaDialog_AddServiceCatalogEntryImage');" />
<asp:Label ID="uxLabel_ImageActionsSeparator" runat="server" Text="|" />
<asp:LinkButton ID="uxLinkButton_RemoveEntryImage" runat="server" OnClick="uxLinkButton_RemoveEntryImage_Click" Text="Remove Entry Image" />
<div id="uxDiv_ConfigurationItem" runat="server">
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItemSelect" runat="server" Text="Associated Configuration Item Select" OnClientClick="return openServiceCatalogDialog('uxFenvoliaDialog_SelectAssociatedConfigurationItem');" />
<asp:Label ID="uxLabel_EditAssociatedConfigurationItem" runat="server" Text="Associated Configuration Item:" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItem" runat="server" />
<asp:Label ID="uxLabel_EditConfigurationItemView" runat="server" />
</div>
<asp:HiddenField ID="uxHiddenField_ConfigurationItemIdentifier" runat="server" />
<div id="uxDiv_AssociatedCost" runat="server">
<asp:Label ID="uxLabel_EditAssociatedCost" runat="server" Text="Associated Cost:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_EditAssociatedCost" runat="server" />
<asp:Label ID="uxLabel_EditAssociatedCostView" runat="server" />
</div>
<asp:LinkButton ID="uxLinkButton_GroupAccess" runat="server" OnClick="uxLinkButton_GroupAccess_Click" Text="Group Access" />
<asp:Label ID="uxLabel_EditGroupAccessLabel" runat="server" Text="Group Access:" />
<asp:Label ID="uxLabel_EditGroupAccess" runat="server" />
<div id="uxDiv_Dependencies" runat="server">
<asp:LinkButton ID="uxLinkButton_Dependencies" runat="server" OnClick="uxLinkButton_Dependencies_Click" Text="Dependencies" />
<asp:Label ID="uxLabel_EditDependenciesLabel" runat="server" Text="Dependencies:" />
<asp:Label ID="uxLabel_Dependencies" runat="server" />
</div>
<asp:PlaceHolder ID="uxPlaceHolder_Position" runat="server">
<asp:Label ID="uxLabel_EditPosition" runat="server" Text="Position:" />
<asp:DropDownList ID="uxDropDownList_EditPosition" runat="server" />
<asp:Label ID="uxLabel_EditPositionView" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_HeaderFooter" runat="server">
<asp:Label ID="uxLabel_EditHeaderTitle" runat="server" Text="Header Title:" />
<asp:TextBox ID="uxTextBox_EditHeaderTitle" runat="server" />
<asp:ImageButton ID="uxImageButton_HeaderTitleSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_HeaderTitle');" />
<telerik:RadSpell ID="uxRadSpell_HeaderTitle" runat="server" ControlToCheck="uxTextBox_EditHeaderTitle" ButtonType="None" />
<asp:Label ID="uxLabel_EditHeaderTitleView" runat="server" />
<a id="uxA_Header" runat="server">Header</a>
<asp:Label ID="uxLabel_Header" runat="server" Text="Header:" />
<uc:FENVOLIAEditor ID="uxEditor_Header" runat="server" />
<asp:ImageButton ID="imgSpellHeader" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Header');" />
<asp:Label ID="uxLabel_EditFooterTitle" runat="server" Text="Footer Title:" />
<asp:TextBox ID="uxTextBox_EditFooterTitle" runat="server" />
<asp:ImageButton ID="uxImageButton_FooterTitleSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_FooterTitle');" />
<telerik:RadSpell ID="uxRadSpell_FooterTitle" runat="server" ControlToCheck="uxTextBox_EditFooterTitle" ButtonType="None" />
<asp:Label ID="uxLabel_EditFooterTitleView" runat="server" />
<a id="uxA_Footer" runat="server">Footer</a>
<asp:Label ID="uxLabel_Footer" runat="server" Text="Footer:" />
<uc:FENVOLIAEditor ID="uxEditor_Footer" runat="server" />
<asp:ImageButton ID="imgSpellFooter" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Footer');" />
</asp:PlaceHolder>
<a id="uxA_Description" runat="server">Description</a>
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<uc:FENVOLIAEditor ID="uxEditor_Description" runat="server" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxEditor_Description');" />
<asp:Button ID="uxButton_UpdateEntry" runat="server" OnClick="uxButton_UpdateEntry_Click" Text="Update Entry" />
<asp:Button ID="uxButton_CancelUpdateEntry" runat="server" OnClick="uxButton_CancelUpdateEntry_Click" Text="Cancel Update Entry" />
</div>
<asp:HiddenField ID="uxHiddenField_MadeUpId" runat="server" Value="-1" />
<asp:HiddenField ID="uxHiddenField_EditId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_DeleteIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_ChildrenCount" runat="server" Value="0" />
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<script type="text/javascript">
// The service catalog page's entry editor (ServiceCatalogPage.aspx.cs runs these after its
// postbacks).
function serviceCatalogField(id) { return document.querySelector('[id$="_' + id + '"]'); }
// Add Entry Image and Associated Configuration Item Select open their dialog (named by its ID, which ends its
// client ID) without posting back.
function openServiceCatalogDialog(name) { for (var id in FenvoliaDialog) { if (new RegExp('_' + name + '$').test(id)) { FenvoliaDialog.open(id); } } return false; }
// The template an entry starts: change templates (value "0") or purchase templates ("1"), each with
// its own list.
function uxRadioButtonList_EditTemplate_Changed() {
	var checked = document.querySelector('[id*="_uxRadioButtonList_EditTemplate_"]:checked'), type = checked ? checked.value : '';
	var lists = { '0': serviceCatalogField('uxDropDownList_ChangeTemplates'), '1': serviceCatalogField('uxDropDownList_PurchaseTemplates') };
	for (var value in lists) {
		if (lists[value]) { lists[value].style.display = value == type ? '' : 'none'; }
	}
}
// An entry is being edited (display 'none') or not (''): the catalog's own Save, Delete and Cancel
// are hidden while an entry is edited, and with changeMenu the selected node's Add, Edit and Delete
// as well; they come back when the edit ends.
function toggleEditDiv(changeMenu, display) {
	var ids = ['uxPanel_Buttons', 'uxButton_Save', 'uxButton_Delete', 'uxButton_Cancel'];
	if (changeMenu) { ids = ids.concat(['uxLinkButton_Add', 'uxLabel_Separator3', 'uxLinkButton_Edit', 'uxLabel_Separator4', 'uxLinkButton_Delete']); }
	for (var i = 0; i < ids.length; i++) {
		var el = serviceCatalogField(ids[i]);
		if (el) { el.style.display = display; }
	}
}
// The entry shown read-only: its values (the labels uxLabel_Edit...View, its group access and its
// dependencies, which the group and dependency dialogs write again) stand out in bold.
function setTextBold(bold) {
	var labels = document.querySelectorAll('[id*="_uxLabel_Edit"][id$="View"], [id$="_uxLabel_EditGroupAccess"], [id$="_uxLabel_Dependencies"]');
	for (var i = 0; i < labels.length; i++) { labels[i].style.fontWeight = bold ? 'bold' : 'normal'; }
}
</script>
</asp:Content>
