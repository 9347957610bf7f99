<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanComparison" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cAsset" Namespace="Fenvolia.cAsset.Web.UI.WebControls" TagPrefix="ca" %>
<%@ Register Src="~/Common/userControls/AssetScanSelect.ascx" TagPrefix="uc" TagName="AssetScanSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Asset Scan Comparison</title>

</head>
<body>
<form id="Form_AssetScanComparison" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:HiddenField ID="uxHiddenField_SaveAndClose" runat="server" />
<asp:HiddenField ID="uxHiddenField_ComparisonName" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScanAID" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScanBID" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScanAIsInventoryScan" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScanBIsInventoryScan" runat="server" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<ajax:ConfirmButtonExtender ID="uxConfirmButtonExtender_Delete" runat="server" TargetControlID="uxButton_Delete" />
<asp:PlaceHolder ID="uxPanel_AssetComparision" runat="server">
<cs:FenvoliaRadMenu ID="uxRadMenu_HeaderMenu" runat="server" />
<div id="uxDiv_Help" runat="server"></div>
<ca:Asset ID="uxAsset_Comparison" runat="server" />
</asp:PlaceHolder>
<asp:Panel ID="uxPanel_ScanSelection" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_Help1" runat="server"></div>
<asp:Label ID="uxLabel_SelectScanText" runat="server" />
<uc:AssetScanSelect ID="uxScanSelect" runat="server" SearchSettingsCookieName="ScanSearchSettings" />
</asp:Panel>
</form>
</body>
</html>
