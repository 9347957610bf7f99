<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectAsset" %>
<%@ Register Src="~/Common/userControls/AssetSelect.ascx" TagPrefix="uc" TagName="AssetSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Select Asset</title>

</head>
<body>
<form id="frmSelectAsset" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<uc:AssetSelect ID="uxAssetSelect" runat="server" SearchSettingsCookieName="AssetSearchSettings" />
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<table><tr id="uxtr_ViewSelection" runat="server"><td></td></tr></table>
<asp:RadioButtonList ID="uxRadioButtonList_CustomerSearch" runat="server" OnSelectedIndexChanged="uxRadioButtonList_CustomerSearch_SelectedIndexChanged"><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem></asp:RadioButtonList>
<table><tr id="uxtr_OpenAssetIncidentFound1" runat="server"><td></td></tr></table>
<asp:Label ID="uxLabel_OpenItemsFound" runat="server" />
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Assets" DataSourceID="uxObjectDataSource_Assets" runat="server" OnRowDataBound="uxGridView_Assets_RowDataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" TypeName="Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectAsset" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Assets_Selecting" />
<table><tr id="uxtr_OpenAssetIncidentFound2" runat="server"><td></td></tr></table>
<table><tr id="trDialogButtons" runat="server"><td></td></tr></table>
<asp:Button ID="uxButton_Ok" runat="server" Text="Ok" />
</form>
</body>
</html>
