<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.dialogs.SelectInventoryScan" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Inventory Scan</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<cs:cSupportDataGrid ID="dgInventoryAssets" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SELECT_INVENTORY_SCAN" RowClick="openInventoryScan" runat="server" />
</form>
</body>
</html>
