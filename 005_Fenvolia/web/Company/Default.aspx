<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.CompanyPage" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/CompanyStructureDialog.ascx" TagPrefix="uc" TagName="CompanyStructureDialog" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/VendorProductViewer.ascx" TagPrefix="uc" TagName="VendorProductViewer" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/CostCenterSelect.ascx" TagPrefix="uc" TagName="CostCenterSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Src="~/Common/userControls/ServiceContractViewer.ascx" TagPrefix="uc" TagName="ServiceContractViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Company Page</title>

</head>
<body>
<form id="frmCompany" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<telerik:RadAjaxManager ID="RadAjaxManager" runat="server" />
<uc:CompanyStructureDialog ID="uxCompanyStructureDialog" runat="server" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="divSaveButton" runat="server" onclick="handleSubmit();">Save</div>
<div id="divSaveAndCloseButton" runat="server" onclick="saveAndClose();">Save and Close Window</div>
<div id="divPrintButton" runat="server" visible="false" onclick="cSupport.openPrintWindow();">Print...</div>
<div id="divNewCompanyButton" runat="server" onclick="cSupport.openWindow('default.aspx', '795', '558', '', false, false, true, false, false, false, true);">Company...</div>
<div id="uxToolbar_Help" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblCompanyName" runat="server" Text="Company Name:" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblPrimaryContact" runat="server" Text="Primary Contact:" />
<asp:TextBox ID="txtPrimaryContactName" runat="server" />
<asp:HyperLink ID="selectPrimaryContact" runat="server" Text="select Primary Contact" NavigateUrl="javascript:pickCustomer('txtPrimaryContactID')" />
<div id="rightGroup" runat="server">
<asp:HyperLink ID="selectCompany" runat="server" Text="select Company" NavigateUrl="javascript:pickCompany('txtParentCompanyID')" />
<asp:TextBox ID="txtParentCompany" runat="server" />
<asp:LinkButton ID="uxLinkButton_ViewCompanyStructure" runat="server" OnClick="uxLinkButton_ViewCompanyStructure_Click" Text="View Company Structure" />
</div>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" PageViewID="uxPageView_Details" /><telerik:RadTab Text="Address" PageViewID="uxPageView_Address" /><telerik:RadTab Text="History" PageViewID="uxPageView_History" /><telerik:RadTab Text="Vendor Products" PageViewID="uxPageView_Purchasing" /><telerik:RadTab Text="Groups" PageViewID="uxPageView_CompanyGroups" /><telerik:RadTab Text="Service Contracts" PageViewID="uxPageView_ServiceContracts" /><telerik:RadTab Text="Others To Notify" PageViewID="uxPageView_OTN" /><telerik:RadTab Text="Assets" PageViewID="uxPageView_Assets" /><telerik:RadTab Text="Custom Fields" PageViewID="uxPageView_CustomFields" /><telerik:RadTab Text="Attachments" PageViewID="uxPageView_Attachments" /><telerik:RadTab Text="Misc" PageViewID="uxPageView_Misc" /></Tabs></telerik:RadTabStrip>
<uc:ExpandField ID="uxExpandField" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Label ID="lblCompanyNumber" runat="server" Text="Company Number:" />
<asp:TextBox ID="txtCompanyNumber" runat="server" />
<asp:Label ID="lblRegion" runat="server" Text="Region:" />
<asp:TextBox ID="txtRegion" runat="server" />
<asp:Label ID="lblPhone" runat="server" Text="Phone:" />
<asp:TextBox ID="txtPhone" runat="server" />
<asp:Label ID="lblIndustry" runat="server" Text="Industry:" />
<asp:TextBox ID="txtIndustry" runat="server" />
<asp:Label ID="lblLocation" runat="server" Text="Location:" />
<asp:TextBox ID="txtLocation" runat="server" />
<div id="divIsVendor" runat="server">
<asp:Label ID="uxLabel_IsVendor" runat="server" Text="Is Vendor:" />
<asp:CheckBox ID="uxCheckBox_IsVendor" runat="server" />
</div>
<div id="uxDiv_RelationshipLabel" runat="server">
<asp:Label ID="uxLabel_RelationshipLabel" runat="server" Text="Relationship Label:" />
<asp:DropDownList ID="uxDropDownList_CompanyRelationshipLabels" runat="server" />
</div>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Address" runat="server">
<asp:Label ID="lblStreetAddress1" runat="server" Text="Street Address 1:" />
<asp:TextBox ID="txtStreetAddress1" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Street Address 2:" />
<asp:TextBox ID="txtStreetAddress2" runat="server" />
<asp:Label ID="Label3" runat="server" Text="Street Address 3:" />
<asp:TextBox ID="txtStreetAddress3" runat="server" />
<asp:Label ID="lblStreetCity" runat="server" Text="Street City:" />
<asp:TextBox ID="txtStreetCity" runat="server" />
<asp:Label ID="lblStreetState" runat="server" Text="Street State:" />
<asp:TextBox ID="txtStreetState" runat="server" />
<asp:Label ID="lblStreetPostalCode" runat="server" Text="Street Postal Code:" />
<asp:TextBox ID="txtStreetPostalCode" runat="server" />
<asp:Label ID="lblStreetCountry" runat="server" Text="Street Country:" />
<asp:TextBox ID="txtStreetCountry" runat="server" />
<asp:LinkButton ID="uxLinkButton_OpenStreetAddressMap" runat="server" Text="Open Street Address Map" />
<asp:Label ID="lblMailingAddress1" runat="server" Text="Mailing Address 1:" />
<asp:TextBox ID="txtMailingAddress1" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Mailing Address 2:" />
<asp:TextBox ID="txtMailingAddress2" runat="server" />
<asp:Label ID="Label5" runat="server" Text="Mailing Address 3:" />
<asp:TextBox ID="txtMailingAddress3" runat="server" />
<asp:Label ID="lblMailingCity" runat="server" Text="Mailing City:" />
<asp:TextBox ID="txtMailingCity" runat="server" />
<asp:Label ID="lblMailingState" runat="server" Text="Mailing State:" />
<asp:TextBox ID="txtMailingState" runat="server" />
<asp:Label ID="lblMailingPostalCode" runat="server" Text="Mailing Postal Code:" />
<asp:TextBox ID="txtMailingPostalCode" runat="server" />
<asp:Label ID="lblMailingCountry" runat="server" Text="Mailing Country:" />
<asp:TextBox ID="txtMailingCountry" runat="server" />
<asp:LinkButton ID="uxLinkButton_OpenMailingAddressMap" runat="server" Text="Open Mailing Address Map" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Purchasing" runat="server">
<uc:VendorProductViewer ID="uxVendorProductViewer" runat="server" OnLineItemAdded="uxVendorProductViewer_Update_History" OnLineItemRemoved="uxVendorProductViewer_Update_History" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ServiceContracts" runat="server">
<uc:ServiceContractViewer ID="uxServiceContractViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CompanyGroups" runat="server">
<cs:Section ID="nonMembersSection" runat="server" />
<asp:ListBox ID="lbNoMembership" runat="server" />
<cs:Section ID="membersSection" runat="server" />
<asp:TextBox ID="tbGroupPrimary" runat="server" />
<asp:ListBox ID="lbMembershipDisplay" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_OTN" runat="server">
<uc:OthersToNotify ID="uxOthersToNotify_Company" runat="server" TypeOfOTN="Company" ShowAddRemoveLinks="true" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<asp:UpdatePanel ID="updatePanel_AssetFrame" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetViewer ID="uxAssetViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<uc:CustomFields ID="CustomFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Misc" runat="server">
<div id="uxDiv_SLA" runat="server">
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:DropDownList ID="lstSLAType" runat="server" />
</div>
<div id="divApprovals" runat="server" visible="false">
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
</div>
<div id="divPurchasing" runat="server" visible="false">
<asp:Label ID="uxLabel_PurchasingApprovalCycle" runat="server" Text="Purchasing Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_PurchasingApprovalCycle" runat="server" />
</div>
<div id="divCostCenterSelect" runat="server">
<uc:CostCenterSelect ID="uxCostCenterSelect" runat="server" />
</div>
<div id="divAssociatedConfigurationItem" runat="server">
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItemSelect" runat="server" Text="Associated Configuration Item Select" OnClientClick="FenvoliaDialog.open('uxFenvoliaDialog_SelectAssociatedConfigurationItem'); return false;" />
<asp:Label ID="uxLabel_AssociatedConfigurationItem" runat="server" Text="Associated Configuration Item:" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItem" runat="server" />
</div>
<asp:HiddenField ID="uxHiddenField_ConfigurationItemIdentifier" runat="server" Value="0" />
<asp:Label ID="lblComments" runat="server" Text="Comments:" />
<asp:ImageButton ID="uxImageButton_CommentsSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Comments');" />
<telerik:RadSpell ID="uxRadSpell_Comments" runat="server" ControlToCheck="txtComments" ButtonType="None" />
<asp:TextBox ID="txtComments" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="uxUpdatePanel_ServiceContracts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectAssociatedConfigurationItem" runat="server" TitleText="Select Configuration Item" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_AssociatedConfigurationItemDialog" runat="server"><ContentTemplate>
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
</ContentTemplate><Triggers><asp:PostBackTrigger ControlID="uxConfigurationItemSelect$uxGridView_ConfigurationItems" /></Triggers></asp:UpdatePanel>
<asp:Button ID="uxButton_ClearSelectedConfigurationItem" runat="server" OnClick="uxButton_ClearSelectedConfigurationItem_Click" Text="Clear Selected Configuration Item" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClientClick="FenvoliaDialog.close('uxFenvoliaDialog_SelectAssociatedConfigurationItem'); return false;" />
</fw:FenvoliaDialog>
<asp:HiddenField ID="txtParentCompanyID" runat="server" OnValueChanged="txtParentCompanyID_ValueChanged" />
<input type="submit" id="btnSubmit" runat="server" OnServerClick="btnSubmit_ServerClick" value="Submit" />
<input type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_ServerClick" value="Delete" />
<asp:HiddenField ID="txtPrimaryContactID" runat="server" OnValueChanged="txtPrimaryContactID_ValueChanged" />
<input type="hidden" id="txtIsGroupListDirty" runat="server" />
<input type="hidden" id="txtApplyGroups" runat="server" value="false" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtGUID" runat="server" />
<input type="hidden" id="txtDataSource" runat="server" />
<input type="hidden" id="txtSyncKey" runat="server" />
<asp:HiddenField ID="uxHiddenField_CostCenterId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_JobFunctionId" runat="server" Value="0" />
<asp:TextBox ID="tbGroupPrimaryId" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<asp:ListBox ID="lbMembership" runat="server" />
<telerik:RadCodeBlock ID="uxRadCodeBlock_JavascriptVariables" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
</form>
</body>
</html>
