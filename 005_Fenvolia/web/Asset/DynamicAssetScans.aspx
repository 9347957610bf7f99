<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.DynamicAssetScans" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Dynamic Asset Scans</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="dgDynamicScans" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<input type="button" id="btnPerformDelete" runat="server" value="Perform Delete" />
<input type="hidden" id="txtAssetGUID" runat="server" />
<asp:Panel ID="optionsPanel" runat="server" />
<asp:HyperLink ID="lnkNewScan" runat="server" Text="New Scan" />
<asp:HyperLink ID="lnkDeleteScan" runat="server" Text="Delete Scan" />
<input type="hidden" id="txtAssetTypeID" runat="server" />
</form>
</body>
</html>
