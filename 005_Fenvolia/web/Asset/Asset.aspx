<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.AssetPage" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/ServiceContractViewer.ascx" TagPrefix="uc" TagName="ServiceContractViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Asset Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<uc:ExpandField ID="uxExpandField" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<div id="divSaveButton" runat="server" visible="false" onclick="handleSubmit();">Save</div>
<div id="divSaveAndCloseButton" runat="server" visible="false" onclick="saveAndClose();">Save and Close Window</div>
<div id="divPrintButton" runat="server" visible="false" onclick="doPrint();">Print...</div>
<div id="divNewScanButton" runat="server" visible="false" onclick="openNewScan();">Scan...</div>
<div id="divNewAssetButton" runat="server" visible="false" onclick="openNewAsset();">Asset...</div>
<div id="divCustomerIDButton" runat="server"></div>
<div id="uxDiv_Help" runat="server"></div>
<input type="hidden" id="txtCustomerID" runat="server" />
<input type="hidden" id="txtInventoryAssetID" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<div id="divNewAssetSameOwnerButton" runat="server" visible="false" onclick="openNewAsset(true);">Asset Same Owners...</div>
<div id="divNewScanSeparator" runat="server"></div>
<asp:Label ID="lblAssetName" runat="server" Text="Asset Name:" />
<input type="text" id="txtAssetName" runat="server" />
<input type="hidden" id="txtTypeID" runat="server" />
<input type="hidden" id="txtGUID" runat="server" />
<input type="hidden" id="txtPreviousName" runat="server" />
<input type="hidden" id="txtPreviousType" runat="server" />
<asp:Label ID="lblIDType" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<asp:Label ID="lblScanSourceLink" runat="server" />
<asp:HyperLink ID="lnkScanSource" runat="server" Text="Scan Source" />
<div id="lblScanSource" runat="server"></div>
<asp:Label ID="uxLabelAssetSourceLabel" runat="server" Text="Asset Source:" />
<asp:Label ID="uxLabelAssetSource" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Owners" /><telerik:RadTab Text="Service Contracts" /><telerik:RadTab Text="Custom Fields" /><telerik:RadTab Text="Groups" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Dynamic Scans" /><telerik:RadTab Text="Inventory Scans" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Table ID="tblDetails" runat="server" />
<table id="uxTable_Parts" runat="server"><tr><td>
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_UnitCount" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemsCostPrice" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemsListPrice" runat="server" />
<asp:TextBox ID="uxTextBox_UnitLabel" runat="server" />
</td></tr></table>
<asp:Table ID="tblComments" runat="server"><asp:TableRow><asp:TableCell>
<asp:Label ID="lblComments" runat="server" Text="Comments:" />
<textarea id="txtComments" runat="server"></textarea>
</asp:TableCell></asp:TableRow></asp:Table>
<asp:Table ID="uxTable_AssociatedItem" runat="server"><asp:TableRow><asp:TableCell>
<asp:Label ID="uxLabel_AssociatedConfigurationItem" runat="server" Text="Associated Configuration Item:" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItem" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItemSelect" runat="server" Text="Associated Configuration Item Select" OnClientClick="FenvoliaDialog.open('uxFenvoliaDialog_SelectAssociatedConfigurationItem'); return false;" />
<asp:LinkButton ID="uxButton_ClearSelectedConfigurationItem" runat="server" OnClick="uxButton_ClearSelectedConfigurationItem_Click" Text="Clear" />
<asp:HiddenField ID="uxHiddenField_ConfigurationItemIdentifier" runat="server" Value="0" />
</asp:TableCell></asp:TableRow></asp:Table>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Owners" runat="server">
<asp:Label ID="lblcust" runat="server" Text="Customer:" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<uc:OthersToNotify ID="uxOwners" runat="server" TypeOfOTN="Asset" DisplayCompany="true" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ServiceContracts" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ServiceContracts" runat="server"><ContentTemplate>
<uc:ServiceContractViewer ID="uxServiceContractViewer" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<uc:CustomFields ID="AssetCustomFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Groups" runat="server">
<asp:ListBox ID="lbNoMembership" runat="server" />
<cs:Section ID="membershipSection" runat="server" />
<asp:ListBox ID="lbMembershipDisplay" runat="server" />
<asp:ListBox ID="lbMembership" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_DynamicAssetScans" runat="server">
<iframe id="ifraDynamicAssetScans" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_InventoryAssetScans" runat="server">
<iframe id="ifraInventoryAssetScans" runat="server" frameborder="0"></iframe>
</telerik:RadPageView></telerik:RadMultiPage>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectAssociatedConfigurationItem" runat="server" TitleText="Select Configuration Item" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
</fw:FenvoliaDialog>
<input type="submit" id="btnSubmit" runat="server" value="Submit" OnServerClick="btnSubmit_Click" />
<input type="button" id="btnDelete" runat="server" value="Delete" OnServerClick="btnDelete_Click" />
</form>
</body>
</html>
