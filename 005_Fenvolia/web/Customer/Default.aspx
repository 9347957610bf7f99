<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.CustomerPage" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/VendorProductViewer.ascx" TagPrefix="uc" TagName="VendorProductViewer" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/CostCenterSelect.ascx" TagPrefix="uc" TagName="CostCenterSelect" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Src="~/Common/userControls/CustomerCompanyViewer.ascx" TagPrefix="uc" TagName="CustomerCompanyViewer" %>
<%@ Register Src="~/Common/userControls/ServiceContractViewer.ascx" TagPrefix="uc" TagName="ServiceContractViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Customer Page</title>

</head>
<body>
<form id="frmCustomer" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<telerik:RadAjaxManager ID="RadAjaxManager" runat="server" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddAvatarImage" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:Label ID="uxLabel_ImageFile" runat="server" Text="Image File:" />
<asp:FileUpload ID="uxFileUpload_Image" runat="server" />
<asp:Button ID="uxButton_SaveImage" runat="server" ValidationGroup="Image" OnClick="uxButton_SaveImage_Click" Text="Save Image" />
<asp:Button ID="uxButton_CancelImage" runat="server" Text="Cancel Image" />
<asp:ValidationSummary ID="uxValidation_Summary" runat="server" />
<asp:RegularExpressionValidator ID="uxValidator_FileTypes" runat="server" ControlToValidate="uxFileUpload_Image" ValidationGroup="Image" ValidationExpression=".+\.([Gg][Ii][Ff]|[Xx][Bb][Mm]|[Xx][Pp][Mm]|[Pp][Nn][Gg]|[Ii][Ee][Ff]|[Jj][Pp][Ee]?[Gg]|[Jj][Pp][Ee]|[Tt][Ii][Ff][Ff]?|[Rr][Gg][Bb]|[Gg]3[Ff]|[Xx][Ww][Dd]|[Pp][Ii][Cc][Tt]|[Pp][PpGgBbNn][Mm]|[Bb][Mm][Pp]|[Rr][Aa][Ss]|[Pp][Cc][Dd]|[Cc][Gg][Mm]|[Mm][Ii][Ll]|[Cc][Aa][Ll]|[Ff][Ii][Ff]|[Dd][Ss][Ff]|[Cc][Mm][Xx]|[Ww][Ii]|[Dd][Ww][Gg]|[Dd][Xx][Ff]|[Ss][Vv][Ff])" Display="Dynamic" ErrorMessage="*" />
</fw:FenvoliaDialog>
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<div id="uxDiv_Help" runat="server"></div>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblFirstName" runat="server" Text="First Name:" />
<asp:TextBox ID="txtFirstName" runat="server" />
<asp:Label ID="lblLastName" runat="server" Text="Last Name:" />
<asp:TextBox ID="txtLastName" runat="server" />
<asp:Label ID="lblEmail" runat="server" Text="Email:" />
<asp:TextBox ID="txtEmail" runat="server" />
<asp:Label ID="lblPhone" runat="server" Text="Phone:" />
<asp:TextBox ID="txtPhone" runat="server" />
<div id="uxDiv_SingleCompany" runat="server">
<asp:Label ID="lblCompany" runat="server" Text="Company:" />
<asp:TextBox ID="txtCompany" runat="server" />
<asp:HyperLink ID="selectCompany" runat="server" Text="select Company" NavigateUrl="javascript:pickCompany()" />
</div>
<div id="divIsVendor" runat="server">
<asp:Label ID="uxLabel_IsVendor" runat="server" Text="Is Vendor:" />
<asp:CheckBox ID="uxCheckBox_IsVendor" runat="server" />
</div>
<div id="centerGroup" runat="server">
<uc:CustomerCompanyViewer ID="uxCustomerCompanyViewer" runat="server" OnCompaniesCountChanged="uxCustomerCompanyViewer_CompaniesCountChanged" />
</div>
<asp:Label ID="uxLabel_Avatar" runat="server" Text="Avatar:" />
<asp:Image ID="uxImage_Avatar" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddAvatarImage" runat="server" Text="Add Avatar Image" OnClientClick="FenvoliaDialog.open('uxFenvoliaDialog_AddAvatarImage'); return false;" />
<asp:LinkButton ID="uxLinkButton_RemoveAvatar" runat="server" OnClick="uxLinkButton_RemoveAvatar_Click" Text="Remove Avatar" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" PageViewID="uxPageView_Details" /><telerik:RadTab Text="Address" PageViewID="uxPageView_StreetAddress" /><telerik:RadTab Text="History" PageViewID="uxPageView_History" /><telerik:RadTab Text="EUD Access" PageViewID="uxPageView_EUDAccess" /><telerik:RadTab Text="Vendor Products" PageViewID="uxPageView_VendorProducts" /><telerik:RadTab Text="Service Contracts" PageViewID="uxPageView_ServiceContracts" /><telerik:RadTab Text="Groups" PageViewID="uxPageView_Groups" /><telerik:RadTab Text="Others To Notify" PageViewID="uxPageView_OTN" /><telerik:RadTab Text="Assets" PageViewID="uxPageView_Assets" /><telerik:RadTab Text="Custom Fields" PageViewID="uxPageView_CustomFields" /><telerik:RadTab Text="Attachments" PageViewID="uxPageView_Attachments" /><telerik:RadTab Text="Misc" PageViewID="uxPageView_Misc" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Label ID="lblCustomerNumber" runat="server" Text="Customer Number:" />
<asp:TextBox ID="txtCustomerNumber" runat="server" />
<asp:Label ID="lblTitle" runat="server" Text="Title:" />
<asp:TextBox ID="txtTitle" runat="server" />
<asp:Label ID="lblFax" runat="server" Text="Fax:" />
<asp:TextBox ID="txtFax" runat="server" />
<asp:Label ID="lblCellular" runat="server" Text="Cellular:" />
<asp:TextBox ID="txtCellular" runat="server" />
<asp:Label ID="lblLocation" runat="server" Text="Location:" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:Label ID="lblManager" runat="server" Text="Manager:" />
<asp:TextBox ID="txtManager" runat="server" />
<asp:Label ID="lblDepartment" runat="server" Text="Department:" />
<asp:TextBox ID="txtDepartment" runat="server" />
<asp:Label ID="lblAdditionalEmailAddresses" runat="server" Text="Additional Email Addresses:" />
<telerik:RadListBox ID="uxRadListBox_AdditionalEmailAddresses" runat="server" SelectionMode="Multiple" />
<asp:LinkButton ID="uxLinkButton_AddEmailAddress" runat="server" Text="Add Email Address" />
<asp:LinkButton ID="uxLinkButton_RemoveEmailAddress" runat="server" Text="Remove Email Address" />
<asp:Label ID="lblNewEmailAddress" runat="server" Text="New Email Address:" />
<asp:TextBox ID="uxTextBox_NewEmailAddress" runat="server" />
<asp:LinkButton ID="uxButton_AddNewEmailAddress" runat="server" Text="Add New Email Address" ValidationGroup="NewEmailAddress" OnClientClick="addAdditionalEmailAddress(); return false;" />
<asp:LinkButton ID="uxButton_CancelAddNewEmailAddress" runat="server" Text="Cancel Add New Email Address" CausesValidation="false" OnClientClick="cancelAdditionalEmailAddress(); return false;" />
<asp:RequiredFieldValidator ID="emailRequiredValidator" runat="server" ControlToValidate="uxTextBox_NewEmailAddress" ValidationGroup="NewEmailAddress" Display="Dynamic" ErrorMessage="Enter the e-mail address." />
<asp:RegularExpressionValidator ID="emailFormatValidator" runat="server" ControlToValidate="uxTextBox_NewEmailAddress" ValidationGroup="NewEmailAddress" ValidationExpression="^[^@\s]+@[^@\s]+\.[^@\s]+$" Display="Dynamic" ErrorMessage="The e-mail address is not valid." />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="NewEmailAddress" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_StreetAddress" runat="server">
<asp:Label ID="lblAddress1" runat="server" Text="Address 1:" />
<asp:TextBox ID="txtAddress1" runat="server" />
<asp:Label ID="lblAddress2" runat="server" Text="Address 2:" />
<asp:TextBox ID="txtAddress2" runat="server" />
<asp:Label ID="lblAddress3" runat="server" Text="Address 3:" />
<asp:TextBox ID="txtAddress3" runat="server" />
<asp:Label ID="lblCity" runat="server" Text="City:" />
<asp:TextBox ID="txtCity" runat="server" />
<asp:Label ID="lblState" runat="server" Text="State:" />
<asp:TextBox ID="txtState" runat="server" />
<asp:Label ID="lblZIP" runat="server" Text="ZIP:" />
<asp:TextBox ID="txtZIPCode" runat="server" />
<asp:Label ID="lblCountry" runat="server" Text="Country:" />
<asp:TextBox ID="txtCountry" runat="server" />
<asp:LinkButton ID="uxLinkButton_OpenStreetAddressMap" runat="server" Text="Open Street Address Map" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_EUDAccess" runat="server">
<asp:Label ID="lblUserName" runat="server" Text="User Name:" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:Label ID="lblUserName2" runat="server" Text="Secondary User Name:" />
<asp:TextBox ID="txtUserName2" runat="server" />
<asp:Label ID="lblPassword" runat="server" Text="Password:" />
<asp:TextBox ID="txtPasswordDisplay" runat="server" />
<asp:HyperLink ID="hlResetPassword" runat="server" Text="Reset Password" />
<div id="lblIsApproved" runat="server">Approved:</div>
<input type="checkbox" id="cbIsApproved" runat="server" />
<table><tr id="uxTableRow_PurchaseSubmit" runat="server"><td>
<asp:Label ID="uxLabel_PurchaseSubmit" runat="server" Text="Purchase Submit:" />
<asp:CheckBox ID="uxCheckBox_PurchaseSubmit" runat="server" AutoPostBack="true" OnCheckedChanged="uxCheckBox_PurchaseSubmit_CheckedChanged" />
</td></tr></table>
<table><tr id="uxTableRow_VendorSelect" runat="server"><td>
<asp:Label ID="uxLabel_VendorSelect" runat="server" Text="Vendor Select:" />
<asp:CheckBox ID="uxCheckBox_VendorSelect" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_RateEdit" runat="server"><td>
<asp:Label ID="uxLabel_RateEdit" runat="server" Text="Rate Edit:" />
<asp:CheckBox ID="uxCheckBox_RateEdit" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ShowServiceCost" runat="server"><td>
<asp:Label ID="uxLabel_ShowServiceCost" runat="server" Text="Show Service Cost:" />
<asp:CheckBox ID="uxCheckBox_ShowServiceCost" runat="server" />
</td></tr></table>
<asp:Label ID="uxLabel_ViewHeader" runat="server" />
<input type="checkbox" id="cbCanViewCompanyIncidents" runat="server" />
<div id="lblCanViewCompanyIncidents" runat="server">Company</div>
<input type="checkbox" id="cbCanViewDeptIncidents" runat="server" />
<div id="lblCanViewDeptIncidents" runat="server">Department</div>
<input type="checkbox" id="cbCanViewLocIncidents" runat="server" />
<div id="lblCanViewLocIncidents" runat="server">Location</div>
<input type="checkbox" id="cbCanViewGroupIncidents" runat="server" />
<div id="lblCanViewGroupIncidents" runat="server">Associated Groups</div>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Groups" runat="server">
<cs:Section ID="noMembershipSection" runat="server" />
<asp:ListBox ID="lbNoMembership" runat="server" />
<cs:Section ID="membershipSection" runat="server" />
<asp:Label ID="uxLabelGroupPrimary" runat="server" Text="Primary Group:" />
<asp:TextBox ID="tbGroupPrimary" runat="server" />
<asp:ListBox ID="lbMembershipDisplay" runat="server" />
<asp:Label ID="uxLabel_GroupAssociation" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_OTN" runat="server">
<uc:OthersToNotify ID="uxOthersToNotify_Customer" runat="server" TypeOfOTN="Customer" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Assets" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetViewer ID="uxAssetViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Misc" runat="server">
<asp:Label ID="lblDataSource" runat="server" Text="Data Source:" />
<asp:TextBox ID="txtDataSourceDisplay" runat="server" />
<table><tr id="uxTR_SLA" runat="server"><td>
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:DropDownList ID="lstSLAType" runat="server" />
</td></tr></table>
<table><tr id="uxTR_Approvals" runat="server" visible="false"><td>
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
</td></tr></table>
<table><tr id="uxTR_Purchasing" runat="server" visible="false"><td>
<asp:Label ID="uxLabel_PurchasingApprovalCycle" runat="server" Text="Purchasing Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_PurchasingApprovalCycle" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_CostCenterSelect" runat="server"><td>
<uc:CostCenterSelect ID="uxCostCenterSelect" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_AssociatedConfigurationItem" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItemSelect" runat="server" Text="Associated Configuration Item Select" OnClientClick="FenvoliaDialog.open('uxFenvoliaDialog_SelectAssociatedConfigurationItem'); return false;" />
<asp:Label ID="uxLabel_AssociatedConfigurationItem" runat="server" Text="Associated Configuration Item:" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItem" runat="server" />
</td></tr></table>
<asp:HiddenField ID="uxHiddenField_ConfigurationItemIdentifier" runat="server" Value="0" />
<asp:Label ID="lblComments" runat="server" Text="Comments:" />
<asp:ImageButton ID="uxImageButton_CommentsSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Comments');" />
<telerik:RadSpell ID="uxRadSpell_Comments" runat="server" ControlToCheck="txtComments" ButtonType="None" />
<asp:TextBox ID="txtComments" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<uc:CustomFields ID="CustomerCustomFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ServiceContracts" runat="server">
<table><tr id="uxtr_ServiceContractSection" runat="server"><td>
<uc:ServiceContractViewer ID="uxServiceContractViewer" runat="server" />
</td></tr></table>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_VendorProducts" runat="server">
<uc:VendorProductViewer ID="uxVendorProductViewer" runat="server" OnLineItemAdded="uxVendorProductViewer_Update_History" OnLineItemRemoved="uxVendorProductViewer_Update_History" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_ServiceContracts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="uxUpdatePanel_Groups" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectAssociatedConfigurationItem" runat="server" TitleText="Select Configuration Item" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_AssociatedConfigurationItemDialog" runat="server"><ContentTemplate>
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
</ContentTemplate><Triggers><asp:PostBackTrigger ControlID="uxConfigurationItemSelect$uxGridView_ConfigurationItems" /></Triggers></asp:UpdatePanel>
<asp:Button ID="uxButton_ClearSelectedConfigurationItem" runat="server" OnClick="uxButton_ClearSelectedConfigurationItem_Click" Text="Clear Selected Configuration Item" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClientClick="FenvoliaDialog.close('uxFenvoliaDialog_SelectAssociatedConfigurationItem'); return false;" />
</fw:FenvoliaDialog>
<input type="submit" id="btnSubmit" runat="server" value="Submit" OnServerClick="btnSubmit_Click" CausesValidation="false" style="display:none" />
<input type="button" id="btnDelete" runat="server" value="Delete" OnServerClick="btnDelete_Click" CausesValidation="false" style="display:none" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCompanyID" runat="server" />
<input type="hidden" id="txtIsCompanyDirty" runat="server" />
<input type="hidden" id="txtApplyGroups" runat="server" value="false" />
<input type="hidden" id="txtPreviousCompanyID" runat="server" />
<input type="hidden" id="txtGUID" runat="server" />
<input type="hidden" id="txtDataSource" runat="server" />
<input type="hidden" id="txtSyncKey" runat="server" />
<input type="hidden" id="originalSlaId" runat="server" />
<input type="hidden" id="originalCompanyId" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<input type="button" id="btnRefreshGroups" runat="server" OnServerClick="btnRefreshGroups_ServerClick" value="Refresh Groups" CausesValidation="false" style="display:none" />
<asp:HiddenField ID="uxHiddenField_IsEudAccesRevokeOk" runat="server" />
<asp:HiddenField ID="uxHiddenField_CostCenterId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_JobFunctionId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_AvatarImageId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CompaniesCountChanged" runat="server" />
<asp:ListBox ID="lbMembership" runat="server" />
<asp:TextBox ID="tbGroupPrimaryId" runat="server" />
<telerik:RadCodeBlock ID="uxRadCodeBlock_JavascriptVariables" runat="server" />
<input type="button" id="btnRemoveOtn" runat="server" value="Remove Otn" style="display:none" />
<asp:PlaceHolder ID="uxPlaceHolder_Purchasing" runat="server" />
<div id="divSaveButton" runat="server" onclick="handleSubmit();">Save</div>
<div id="divSaveAndCloseButton" runat="server" onclick="saveAndClose();">Save and Close Window</div>
<div id="divPrintButton" runat="server" visible="false" onclick="cSupport.openPrintWindow();">Print...</div>
<div id="divNewCustomerButton" runat="server" visible="false" onclick="cSupport.openWindow('default.aspx', '795', '558', '', false, false, true, false, false, false, true);">Customer...</div>
<div id="divSendSurveyButton" runat="server" visible="false" onclick="showSurveySelectionDialog();">Survey...</div>
<div id="divSendCorrespondenceButton" runat="server" onclick="sendEmail();">Correspondence...</div>
<div id="divViewCompanyRecordButton" runat="server" onclick="viewCompanyRecord();">View Company...</div>
</form>
</body>
</html>
