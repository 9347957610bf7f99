<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.SelectAssetType" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Asset Type</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwAssetTypes" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="ASSET_TYPES" RowClick="handleAssetSelection" RowClickParamsEnabled="true" runat="server" />
</form>
</body>
</html>
