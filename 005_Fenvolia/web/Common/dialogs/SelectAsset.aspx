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
<table><tr id="uxtr_ViewSelection" runat="server"><td>
<asp:RadioButtonList ID="uxRadioButtonList_CustomerSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_CustomerSearch_SelectedIndexChanged"><asp:ListItem Value="0" Text="Customer" Selected="true" /><asp:ListItem Value="2" Text="Company" /><asp:ListItem Value="3" Text="Inventory" /></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_OpenAssetIncidentFound1" runat="server" visible="false"><td><asp:Label ID="uxLabel_OpenItemsFound" runat="server" /></td></tr></table>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Assets" DataSourceID="uxObjectDataSource_Assets" runat="server" OnRowDataBound="uxGridView_Assets_RowDataBound" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLinkButton_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="TagNumber" HeaderText="Tag" SortExpression="TagNumber" />
<asp:BoundField DataField="SerialNumber" HeaderText="Serial" SortExpression="SerialNumber" />
<asp:BoundField DataField="Manufacturer" HeaderText="Manufacturer" SortExpression="Manufacturer" />
<asp:BoundField DataField="Model" HeaderText="Model" SortExpression="Model" />
<asp:BoundField DataField="Location" HeaderText="Location" SortExpression="Location" />
<asp:TemplateField HeaderText="Purchase Date" SortExpression="PurchaseDate"><ItemTemplate><asp:Label ID="uxLabel_PurchaseDateItemTemplate" runat="server" Text='<%# Eval("PurchaseDate", "{0:d}") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView></div>
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" TypeName="Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectAsset" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Assets_Selecting" />
<table><tr id="uxtr_OpenAssetIncidentFound2" runat="server" visible="false"><td></td></tr></table>
<table><tr id="trDialogButtons" runat="server"><td><asp:Button ID="uxButton_Ok" runat="server" OnClick="btnCheckForOpenAssetIncidents_onClick" Text="Ok" /></td></tr></table>
</form>
</body>
</html>
