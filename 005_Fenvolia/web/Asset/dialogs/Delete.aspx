<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.DeleteAsset" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Asset</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblConfirmDelete" runat="server" Text="OK to delete the selected assets?" />
<asp:Button ID="btnConfirmDelete" runat="server" Text="Confirm Delete" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<asp:Panel ID="uxRestrictedAssetsPanel" runat="server" />
<table><tr id="uxRowRestrictedAssetsLabel" runat="server"><td></td></tr></table>
<table><tr id="uxRowRestrictedAssetsList" runat="server"><td></td></tr></table>
<fw:FenvoliaDataGrid ID="dg_RestrictedAssets" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="RESTRICTED_ASSETS" runat="server" />
</form>
</body>
</html>
