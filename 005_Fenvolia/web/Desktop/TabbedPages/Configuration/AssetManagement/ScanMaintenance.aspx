<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.ScanMaintenance" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Scan Maintenance" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Orphaned Dynamic Scans" /><telerik:RadTab Text="Inventory Scan Messages" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewOrphanedDynamicScans" runat="server">
<asp:LinkButton ID="uxLinkButton_DeleteOrphanScans" runat="server" OnClick="uxLinkButton_DeleteOrphanScans_Click" Text="Delete Orphan Scans" />
<cs:cSupportDataGrid ID="viwOrphanScans" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SCAN_ORPHANS" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns></cs:cSupportDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewInventoryScanMessages" runat="server">
<asp:LinkButton ID="uxLinkButton_Refresh" runat="server" Text="Refresh" />
<asp:LinkButton ID="uxLinkButton_ClearErrors" runat="server" OnClick="uxLinkButton_ClearErrors_Click" Text="Clear Errors" />
<asp:LinkButton ID="uxLinkButton_SetAutoPurge" runat="server" Text="Set Auto Purge" OnClientClick="cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/SetAutoPurge.aspx', 400, 250, null); return false;" />
<asp:TextBox ID="uxTextBox_AutoPurge" runat="server" />
<cs:cSupportDataGrid ID="viwInventoryScanErrors" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="INVENTORY_SCAN_ERRORS" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
</asp:Content>
