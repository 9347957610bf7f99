<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanResults" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cAsset" Namespace="Fenvolia.cAsset.Web.UI.WebControls" TagPrefix="ca" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Asset Scan Results</title>

</head>
<body>
<form id="ScanResults" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<ca:Asset ID="assetControl" runat="server" />
<input type="hidden" id="txtDynamicScanIdentifier" runat="server" />
<input type="hidden" id="txtInventoryScanIdentifier" runat="server" />
<input type="hidden" id="txtTitle" runat="server" />
<input type="hidden" id="txtAssetGUID" runat="server" />
<input type="hidden" id="txtWorkItemNumber" runat="server" />
<input type="hidden" id="txtAttachToAsset" runat="server" />
<input type="hidden" id="txtAttachToIncident" runat="server" />
<input type="hidden" id="txtDetachFromAsset" runat="server" />
<input type="hidden" id="txtDetachFromIncident" runat="server" />
<input type="hidden" id="txtAssetGuidToAttach" runat="server" />
<input type="hidden" id="txtAssetGuidToDelete" runat="server" />
<input type="hidden" id="txtSaveAndClose" runat="server" />
<input type="hidden" id="uxHidden_WorkItemType" runat="server" />
<input type="button" id="btnSaveDynamicScan" runat="server" value="Save Dynamic Scan" />
<input type="button" id="btnAttach" runat="server" value="Attach" />
<input type="button" id="btnDetach" runat="server" value="Detach" />
<input type="button" id="btnDelete" runat="server" value="Delete" />
<asp:HiddenField ID="uxHiddenField_AssetIdentifierToAttach" runat="server" OnValueChanged="uxHiddenField_AssetIdentifierToAttach_ValueChanged" />
</form>
</body>
</html>
