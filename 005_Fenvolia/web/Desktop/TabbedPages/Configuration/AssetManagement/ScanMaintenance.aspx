<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.ScanMaintenance" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Scan Maintenance" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:LinkButton ID="uxLinkButton_DeleteOrphanScans" runat="server" OnClick="uxLinkButton_DeleteOrphanScans_Click" Text="Delete Orphan Scans" />
<cs:cSupportDataGrid ID="viwOrphanScans" runat="server" />
<asp:LinkButton ID="uxLinkButton_Refresh" runat="server" Text="Refresh" />
<asp:LinkButton ID="uxLinkButton_ClearErrors" runat="server" OnClick="uxLinkButton_ClearErrors_Click" Text="Clear Errors" />
<asp:LinkButton ID="uxLinkButton_SetAutoPurge" runat="server" Text="Set Auto Purge" />
<asp:TextBox ID="uxTextBox_AutoPurge" runat="server" />
<cs:cSupportDataGrid ID="viwInventoryScanErrors" runat="server" />
</asp:Content>
