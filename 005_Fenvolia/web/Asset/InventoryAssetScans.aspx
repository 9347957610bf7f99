<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.InventoryAssetScans" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Inventory Asset Scans</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="dgInventoryScans" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="INVENTORY_ASSET_SCANS" RowClick="openInventoryScan" runat="server" />
<input type="hidden" id="txtInventoryAssetID" runat="server" />
</form>
</body>
</html>
