<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.AssetPage" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/ServiceContractViewer.ascx" TagPrefix="uc" TagName="ServiceContractViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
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
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtManufacturer" runat="server" />
<asp:TextBox ID="txtModel" runat="server" />
<asp:TextBox ID="txtTag" runat="server" />
<asp:TextBox ID="txtSerial" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtPDate" runat="server" />
<asp:TextBox ID="txtWarExp" runat="server" />
<asp:TextBox ID="txtMainExp" runat="server" />
<asp:Label ID="lblcust" runat="server" />
<asp:Label ID="lblModel" runat="server" />
<asp:Label ID="lblManufacturer" runat="server" />
<asp:Label ID="lblLocation" runat="server" />
<asp:Label ID="lblPDate" runat="server" />
<asp:Label ID="lblTag" runat="server" />
<asp:Label ID="lblMainExp" runat="server" />
<asp:Label ID="lblSerial" runat="server" />
<asp:Label ID="lblWarExp" runat="server" />
<img id="imgPDate" runat="server" alt="" />
<img id="imgMainExp" runat="server" alt="" />
<img id="imgWarExp" runat="server" alt="" />
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
<uc:OthersToNotify ID="uxOwners" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<uc:ServiceContractViewer ID="uxServiceContractViewer" runat="server" />
<input type="hidden" id="txtID" runat="server" />
<textarea id="txtComments" runat="server"></textarea>
<asp:Table ID="uxTable_AssociatedItem" runat="server" />
<asp:Label ID="lblScanSourceLink" runat="server" />
<div id="divSaveButton" runat="server"></div>
<div id="divSaveAndCloseButton" runat="server"></div>
<div id="divPrintButton" runat="server"></div>
<div id="divNewScanButton" runat="server"></div>
<div id="divNewAssetButton" runat="server"></div>
<div id="divCustomerIDButton" runat="server"></div>
<div id="uxDiv_Help" runat="server"></div>
<input type="hidden" id="txtCustomerID" runat="server" />
<input type="hidden" id="txtInventoryAssetID" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<div id="divNewAssetSameOwnerButton" runat="server"></div>
<div id="divNewScanSeparator" runat="server"></div>
<asp:HyperLink ID="lnkScanSource" runat="server" Text="Scan Source" />
<input type="text" id="txtAssetName" runat="server" />
<input type="hidden" id="txtTypeID" runat="server" />
<input type="hidden" id="txtGUID" runat="server" />
<asp:Table ID="tblComments" runat="server" />
<asp:Label ID="lblComments" runat="server" />
<asp:ListBox ID="lbNoMembership" runat="server" />
<cs:Section ID="membershipSection" runat="server" />
<asp:ListBox ID="lbMembershipDisplay" runat="server" />
<asp:Label ID="uxLabel_AssociatedConfigurationItem" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItem" runat="server" />
<asp:ListBox ID="lbMembership" runat="server" />
<input type="hidden" id="txtPreviousName" runat="server" />
<input type="hidden" id="txtPreviousType" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<iframe id="ifraAttachments" runat="server" frameborder="0"></iframe>
<iframe id="ifraDynamicAssetScans" runat="server" frameborder="0"></iframe>
<asp:UpdatePanel ID="uxUpdatePanel_ServiceContracts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblIDType" runat="server" />
<iframe id="ifraInventoryAssetScans" runat="server" frameborder="0"></iframe>
<div id="lblScanSource" runat="server"></div>
<asp:Label ID="uxLabelAssetSourceLabel" runat="server" />
<asp:Label ID="lblAssetName" runat="server" />
<uc:CustomFields ID="AssetCustomFields" runat="server" />
<asp:Table ID="tblDetails" runat="server" />
<table id="uxTable_Parts" runat="server"></table>
<asp:Label ID="uxLabelAssetSource" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_DynamicAssetScans" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_InventoryAssetScans" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_Owners" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ServiceContracts" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:LinkButton ID="uxLinkButton_AssociatedConfigurationItemSelect" runat="server" Text="Associated Configuration Item Select" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectAssociatedConfigurationItem" runat="server" />
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" />
<asp:HiddenField ID="uxHiddenField_ConfigurationItemIdentifier" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_UnitCount" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemsCostPrice" runat="server" />
<telerik:RadNumericTextBox ID="uxRadNumericTextBox_ItemsListPrice" runat="server" />
<asp:TextBox ID="uxTextBox_UnitLabel" runat="server" />
</form>
</body>
</html>
