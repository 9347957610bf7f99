<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.DynamicAssetScans" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Dynamic Asset Scans</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="dgDynamicScans" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="DYNAMIC_ASSET_SCANS" RowClick="openDynamicScan" runat="server">
<Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<input type="button" id="btnPerformDelete" runat="server" value="Perform Delete" />
<input type="hidden" id="txtAssetGUID" runat="server" />
<asp:Panel ID="optionsPanel" runat="server">
<asp:HyperLink ID="lnkNewScan" runat="server" Text="New Scan" NavigateUrl="javascript:openNewScan()" />
<asp:HyperLink ID="lnkDeleteScan" runat="server" Text="Delete Scan" NavigateUrl="javascript:if (confirm('Remove the selected scans from this asset?')) { document.getElementById('btnPerformDelete').click(); }" />
</asp:Panel>
<input type="hidden" id="txtAssetTypeID" runat="server" />
</form>
</body>
</html>
