<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.AssetCreationWizard" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Asset Creation Wizard</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:Wizard ID="uxCreationWizard" runat="server" OnFinishButtonClick="uxCreationWizard_FinishButtonClick" OnNextButtonClick="uxCreationWizard_NextButtonClick" OnActiveStepChanged="WizardControl_ActiveStepChanged" OnCancelButtonClick="WizardControl_CancelButtonClick" DisplayCancelButton="true"><WizardSteps>
<asp:WizardStep ID="uxProfileManagementStep" runat="server" Title="Profile Management">
<asp:Panel ID="uxPanelProfiles" runat="server">
<asp:LinkButton ID="uxLnkNewProfile" runat="server" Text="New Profile" OnClick="uxLnkNewProfile_onClick" />
<asp:LinkButton ID="uxLnkDeleteProfile" runat="server" Text="Delete Profile" OnClick="uxLnkDeleteProfile_onClick" />
<fw:FenvoliaGridView ID="uxGridViewProfiles" DataSourceID="uxObjectDataSourceProfiles" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Profile Name" SortExpression="ProfileName"><ItemTemplate><asp:LinkButton ID="uxLinkButton_GridViewProfiles_SelectCommand" runat="server" OnCommand="uxLinkButton_GridViewProfiles_SelectCommand_onCommand" CommandArgument='<%# Eval("Identifier") %>' Text='<%# Eval("ProfileName") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ProfileDescription" HeaderText="Description" SortExpression="ProfileDescription" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSourceProfiles" runat="server" TypeName="Fenvolia.cSupport.Web.UI.AssetPages.AssetProfileObjectDataSource" SelectMethod="GetAssetProfiles" SortParameterName="sortExpression" />
</asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxAssetFieldsStep" runat="server" Title="Asset Fields">
<ajax:RoundedCornersExtender ID="uxRoundedCornersExtenderAssetsFieldsStepFeedback" runat="server" TargetControlID="uxPanelAssetsFieldsStepFeedback" />
<asp:Panel ID="uxPanelAssetsFieldsStepFeedback" runat="server">
<asp:Label ID="uxLabelAssetsFieldsStepFeedback" runat="server" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DropDownList ID="uxAssetTypeList" runat="server" DataSourceID="uxObjectDataSourceAssetTypes" DataTextField="Type" DataValueField="Identifier" AutoPostBack="true" OnSelectedIndexChanged="uxAssetTypeList_SelectedIndexChanged" />
<asp:Label ID="uxLabel_Asset" runat="server" Text="Asset Quantity:" />
<asp:TextBox ID="uxAssetQuantity" runat="server" />
<ajax:FilteredTextBoxExtender ID="FilteredTextBoxExtender1" runat="server" TargetControlID="uxAssetQuantity" FilterType="Numbers" />
<asp:ObjectDataSource ID="uxObjectDataSourceAssetTypes" runat="server" TypeName="Fenvolia.cSupport.Web.UI.ProductPages.ProductPage" SelectMethod="uxObjectDataSource_SelectAssetTypes" />
</asp:Panel>
<asp:Panel ID="uxFieldsPanel" runat="server">
<asp:Label ID="uxLblAssetName" runat="server" Text="Asset Name:" />
<asp:TextBox ID="uxTxtAssetName" runat="server" />
<asp:RadioButtonList ID="uxRadAssetName" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
<table><tr id="uxOwnerRow" runat="server"><td>
<a id="uxHrefOwner" runat="server" href="javascript:pickCustomer('uxTxtOwnerID')">Owner</a>
<asp:UpdatePanel ID="uxUpdatePanel_Owner" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:TextBox ID="uxTxtOwnerName" runat="server" />
<asp:HiddenField ID="uxTxtOwnerID" runat="server" OnValueChanged="uxTxtOwnerID_ValueChanged" />
<asp:RadioButtonList ID="uxRadOwner" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxModelRow" runat="server"><td>
<asp:Label ID="uxLblModel" runat="server" Text="Model:" />
<asp:TextBox ID="uxTxtModel" runat="server" />
<asp:RadioButtonList ID="uxRadModel" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxManufacturerRow" runat="server"><td>
<asp:Label ID="uxLblManufacturer" runat="server" Text="Manufacturer:" />
<asp:TextBox ID="uxTxtManufacturer" runat="server" />
<asp:RadioButtonList ID="uxRadManufacturer" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxTagNumberRow" runat="server"><td>
<asp:Label ID="uxLblTagNumber" runat="server" Text="Tag Number:" />
<asp:TextBox ID="uxTxtTagNumber" runat="server" />
<asp:RadioButtonList ID="uxRadTagNumber" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxSerialNumberRow" runat="server"><td>
<asp:Label ID="uxLblSerialNumber" runat="server" Text="Serial Number:" />
<asp:TextBox ID="uxTxtSerialNumber" runat="server" />
<asp:RadioButtonList ID="uxRadSerialNumber" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxLocationRow" runat="server"><td>
<asp:Label ID="uxLblLocation" runat="server" Text="Location:" />
<asp:TextBox ID="uxTxtLocation" runat="server" />
<asp:RadioButtonList ID="uxRadLocation" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxPurchaseDateRow" runat="server"><td>
<asp:Label ID="uxLblPurchaseDate" runat="server" Text="Purchase Date:" />
<asp:TextBox ID="uxTxtPurchaseDate" runat="server" />
<img id="imgPurchaseDatePicker" runat="server" alt="" />
<asp:RadioButtonList ID="uxRadPurchaseDate" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxCommentsRow" runat="server"><td>
<asp:Label ID="uxLblComments" runat="server" Text="Comments:" />
<asp:TextBox ID="uxTxtComments" runat="server" />
<asp:RadioButtonList ID="uxRadComments" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxWarrantyExpDateRow" runat="server"><td>
<asp:Label ID="uxLblWarrantyExpDate" runat="server" Text="Warranty Expiration Date:" />
<asp:TextBox ID="uxTxtWarrantyExpDate" runat="server" />
<img id="imgWarrExpDatePicker" runat="server" alt="" />
<asp:RadioButtonList ID="uxRadWarrantyExpDate" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxMaintenanceExpDateRow" runat="server"><td>
<asp:Label ID="uxLblMaintenanceExpDate" runat="server" Text="Maintenance Expiration Date:" />
<asp:TextBox ID="uxTxtMaintenanceExpDate" runat="server" />
<img id="imgMaintExpDatePicker" runat="server" alt="" />
<asp:RadioButtonList ID="uxRadMaintenanceExpDate" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_UnitCount" runat="server"><td>
<asp:Label ID="uxLabel_UnitCount" runat="server" Text="Unit Count:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_UnitCount" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_UnitCount" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_UnitLabel" runat="server"><td>
<asp:Label ID="uxLabel_UnitLabel" runat="server" Text="Unit Label:" />
<asp:TextBox ID="uxTextBox_UnitLabel" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_UnitLabel" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_ItemCostPrice" runat="server"><td>
<asp:Label ID="uxLabel_ItemCostPrice" runat="server" Text="Item Cost Price:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemCostPrice" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_ItemCostPrice" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_ItemListPrice" runat="server"><td>
<asp:Label ID="uxLabel_ItemListPrice" runat="server" Text="Item List Price:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemListPrice" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_ItemListPrice" runat="server"><asp:ListItem Text="Yes" /><asp:ListItem Text="No" Selected="True" /></asp:RadioButtonList>
</td></tr></table>
</asp:Panel>
<asp:Panel ID="uxCustomFieldPanel" runat="server">
<uc:CustomFields ID="AssetCustomFields" runat="server" />
</asp:Panel>
</asp:WizardStep>
<asp:WizardStep ID="uxAssetSavePromptStep" runat="server" Title="Asset Save Prompt">
<ajax:RoundedCornersExtender ID="RoundedCornersExtenderAssetSavePromptStepFeedback" runat="server" TargetControlID="uxPanelAssetSavePromptStepFeedback" />
<asp:Panel ID="uxPanelAssetSavePromptStepFeedback" runat="server">
<asp:Label ID="uxLabelAssetSavePromptStepFeedback" runat="server" />
</asp:Panel>
<asp:Panel ID="Panel1" runat="server">
<table><tr id="uxAssetNamePromptRow" runat="server"><td>
<asp:Label ID="uxLblAssetNamePrompt" runat="server" Text="Asset Name:" />
<asp:TextBox ID="uxTxtAssetNamePrompt" runat="server" />
</td></tr></table>
<table><tr id="uxOwnerPromptRow" runat="server"><td>
<a id="uxHrefOwnerPrompt" runat="server" href="javascript:pickCustomer('uxTxtOwnerPromptID')">Owner</a>
<asp:UpdatePanel ID="uxUpdatePanel_OwnerPrompt" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:TextBox ID="uxTxtOwnerNamePrompt" runat="server" />
<asp:HiddenField ID="uxTxtOwnerPromptID" runat="server" OnValueChanged="uxTxtOwnerPromptID_ValueChanged" />
</td></tr></table>
<table><tr id="uxModelPromptRow" runat="server"><td>
<asp:Label ID="uxLblModelPrompt" runat="server" Text="Model:" />
<asp:TextBox ID="uxTxtModelPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxManufacturerPromptRow" runat="server"><td>
<asp:Label ID="uxLblManufacturerPrompt" runat="server" Text="Manufacturer:" />
<asp:TextBox ID="uxTxtManufacturerPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxTagNumberPromptRow" runat="server"><td>
<asp:Label ID="uxLblTagNumberPrompt" runat="server" Text="Tag Number:" />
<asp:TextBox ID="uxTxtTagNumberPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxSerialNumberPromptRow" runat="server"><td>
<asp:Label ID="uxLblSerialNumberPrompt" runat="server" Text="Serial Number:" />
<asp:TextBox ID="uxTxtSerialNumberPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxLocationPromptRow" runat="server"><td>
<asp:Label ID="uxLblLocationPrompt" runat="server" Text="Location:" />
<asp:TextBox ID="uxTxtLocationPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxPurchaseDatePromptRow" runat="server"><td>
<asp:Label ID="uxLblPurchaseDatePrompt" runat="server" Text="Purchase Date:" />
<asp:TextBox ID="uxTxtPurchaseDatePrompt" runat="server" />
<img id="imgPurchaseDatePromptPicker" runat="server" alt="" />
</td></tr></table>
<table><tr id="uxCommentsPromptRow" runat="server"><td>
<asp:Label ID="uxLblCommentsPrompt" runat="server" Text="Comments:" />
<asp:TextBox ID="uxTxtCommentsPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxWarrantyExpDatePromptRow" runat="server"><td>
<asp:Label ID="uxLblWarrantyExpDatePrompt" runat="server" Text="Warranty Expiration Date:" />
<asp:TextBox ID="uxTxtWarrantyExpDatePrompt" runat="server" />
<img id="imgWarrExpDatePromptPicker" runat="server" alt="" />
</td></tr></table>
<table><tr id="uxMaintenanceExpDatePromptRow" runat="server"><td>
<asp:Label ID="uxLblMaintenanceExpDatePrompt" runat="server" Text="Maintenance Expiration Date:" />
<asp:TextBox ID="uxTxtMaintenanceExpDatePrompt" runat="server" />
<img id="imgMaintExpDatePromptPicker" runat="server" alt="" />
</td></tr></table>
<table><tr id="uxtr_UnitCountPrompt" runat="server"><td>
<asp:Label ID="uxLabel_UnitCountPrompt" runat="server" Text="Unit Count:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_UnitCountPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxtr_UnitLabelPrompt" runat="server"><td>
<asp:Label ID="uxLabel_UnitLabelPrompt" runat="server" Text="Unit Label:" />
<asp:TextBox ID="uxTextBox_UnitLabelPrompt" runat="server" />
</td></tr></table>
<table><tr id="uxtr_ItemCostPricePrompt" runat="server"><td>
<asp:Label ID="uxLabel_ItemCostPricePrompt" runat="server" Text="Item Cost Price:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemCostPricePrompt" runat="server" />
</td></tr></table>
<table><tr id="uxtr_ItemListPricePrompt" runat="server"><td>
<asp:Label ID="uxLabel_ItemListPricePrompt" runat="server" Text="Item List Price:" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemListPricePrompt" runat="server" />
</td></tr></table>
</asp:Panel>
<asp:Panel ID="uxCancelPromptingPanel" runat="server" style="display:none">
<asp:Label ID="uxLblAssetsRemaining" runat="server" />
<asp:RadioButtonList ID="uxRadCancelChoices" runat="server"><asp:ListItem Value="0" Text="Create the remaining assets with these values" Selected="True" /><asp:ListItem Value="1" Text="Create no more assets" /></asp:RadioButtonList>
<asp:Button ID="OkButton" runat="server" OnClick="ModalOkButtonClick" Text="OK" />
<asp:Button ID="CancelButton" runat="server" Text="Cancel" />
</asp:Panel>
<asp:LinkButton ID="uxLnkOpenCancelDialog" runat="server" Text="Open Cancel Dialog" style="display:none" />
<input type="button" id="uxBtnModalOk" runat="server" value="OK" style="display:none" />
<ajax:ModalPopupExtender ID="ModalPopupExtender1" runat="server" TargetControlID="uxLnkOpenCancelDialog" PopupControlID="uxCancelPromptingPanel" CancelControlID="CancelButton" />
</asp:WizardStep>
<asp:WizardStep ID="uxFinishStep" runat="server" Title="Finish">
<ajax:RoundedCornersExtender ID="RoundedCornersExtenderPanelFinishStepFeedback" runat="server" TargetControlID="uxPanelFinishStepFeedback" />
<asp:Panel ID="uxPanelFinishStepFeedback" runat="server">
<asp:Label ID="uxLabelFinishStepFeedback" runat="server" />
</asp:Panel>
<asp:Label ID="uxLblFinalMessage" runat="server" />
<asp:Panel ID="uxPanelSaveProfile" runat="server">
<asp:Label ID="uxLblSaveProfile" runat="server" />
<asp:Panel ID="uxPanelSaveProfileAllFields" runat="server">
<asp:Panel ID="uxPanelSaveProfileNoBtnSave" runat="server">
<asp:Label ID="uxLabelProfileName" runat="server" Text="Profile Name:" />
<asp:TextBox ID="uxTxtProfileName" runat="server" />
<asp:Label ID="uxLabelProfileDescription" runat="server" Text="Profile Description:" />
<asp:TextBox ID="uxTxtProfileDescription" runat="server" />
</asp:Panel>
<asp:Button ID="uxBtnSaveProfile" runat="server" Text="Save Profile" OnClick="uxBtnSaveProfile_onClick" />
</asp:Panel>
</asp:Panel>
</asp:WizardStep>
</WizardSteps></asp:Wizard>
<asp:Panel ID="uxPanelHelp" runat="server">
<ajax:DragPanelExtender ID="uxDragPanelExtender" runat="server" TargetControlID="uxPanelHelp" DragHandleID="uxPanelHelpTitle" />
<asp:Panel ID="uxPanelHelpTitle" runat="server">
<div id="uxDiv_Help" runat="server"></div>
<asp:Image ID="uxImageHelp" runat="server" />
<asp:Label ID="uxLabelHelpTitle" runat="server" />
</asp:Panel>
<asp:Panel ID="uxPanelHelpBody" runat="server">
<asp:MultiView ID="uxMultiViewHelp" runat="server"><asp:View ID="uxView_Default" runat="server"></asp:View><asp:View ID="uxView_uxProfileManagementStep" runat="server"></asp:View><asp:View ID="uxView_uxAssetFieldsStep" runat="server"></asp:View><asp:View ID="uxView_uxAssetSavePromptStep" runat="server"></asp:View><asp:View ID="uxView_uxFinishStep" runat="server"></asp:View><asp:View ID="uxView_uxFinishStepSaveExisting" runat="server"></asp:View><asp:View ID="uxView_uxFinishStepExitWizard" runat="server"></asp:View></asp:MultiView>
</asp:Panel>
</asp:Panel>
<input type="hidden" id="uxCurrentProfileId" runat="server" />
</form>
</body>
</html>
