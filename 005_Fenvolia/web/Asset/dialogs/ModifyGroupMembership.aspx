<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.ModifyGroupMembership" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Modify Group Membership</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Panel ID="uxRestrictedAccessDialog" runat="server" style="display:none">
<asp:Label ID="uxLabelRestrictedAssets" runat="server" Text="Restricted Assets" />
<fw:FenvoliaDataGrid ID="dg_RestrictedAssets" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="RESTRICTED_ASSETS" />
<asp:Label ID="uxLabelRestrictedAssetsContinue" runat="server" />
<asp:Button ID="uxButtonRestrictedAssetContinue" runat="server" OnClick="uxButtonRestrictedAssetContinue_Click" Text="Restricted Asset Continue" />
</asp:Panel>
<asp:Panel ID="uxGroupMemebershipDialog" runat="server">
<asp:Label ID="uxLabelHeader" runat="server" />
<asp:Label ID="uxLabelSelectGroup" runat="server" />
<fw:FenvoliaDataGrid ID="uxViewAssetGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="ASSET_GROUPS">
<Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<asp:Label ID="uxLabelConfirm" runat="server" />
<asp:Button ID="uxButtonConfirm" runat="server" OnClick="uxButtonConfirm_Click" Text="Confirm" />
</asp:Panel>
</form>
</body>
</html>
