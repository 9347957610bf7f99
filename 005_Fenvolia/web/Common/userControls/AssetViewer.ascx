<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Common.userControls.AssetViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:UpdatePanel ID="updatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_AddRemoveUpdateButtons" runat="server">
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClientClick="AssetViewer.selectAsset(); return false;" Text="Add" />
<asp:LinkButton ID="uxLinkButton_Remove" runat="server" OnClick="uxLinkButton_Remove_Click" Text="Remove" />
<asp:LinkButton ID="uxLinkButton_UpdateItemCounts" runat="server" OnClick="uxLinkButton_UpdateItemCounts_Click" Text="Update Item Counts" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_UpdateItemCountsButtons" runat="server" Visible="false">
<asp:LinkButton ID="uxLinkButton_UpdateItemCountsUpdate" runat="server" OnClick="uxLinkButton_UpdateItemCountsUpdate_Click" Text="Update" />
<asp:LinkButton ID="uxLinkButton_UpdateItemCountsCancel" runat="server" OnClick="uxLinkButton_UpdateItemCountsCancel_Click" Text="Cancel" />
</asp:PlaceHolder>
<asp:Panel ID="uxPanel_MultiView" runat="server">
<asp:RadioButtonList ID="uxRadioButtonList_AssetDisplay" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_AssetDisplay_SelectedIndexChanged"><asp:ListItem Value="0" Text="All" Selected="True" /><asp:ListItem Value="1" Text="Inventory" /><asp:ListItem Value="2" Text="Non-Inventory" /></asp:RadioButtonList>
<fw:FenvoliaGridView ID="uxGridView_Assets" DataSourceID="uxObjectDataSource_Assets" runat="server" OnRowDataBound="uxGridView_Assets_RowDataBound" DataKeyNames="Identifier,TotalCostPrice,TotalListPrice" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLinkButton_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="TypeDisplayName" HeaderText="Type" SortExpression="TypeDisplayName" />
<asp:BoundField DataField="TagNumber" HeaderText="Tag" SortExpression="TagNumber" />
<asp:BoundField DataField="SerialNumber" HeaderText="Serial" SortExpression="SerialNumber" />
<asp:BoundField DataField="WorkItemItemCount" HeaderText="Count" />
<asp:BoundField DataField="Manufacturer" HeaderText="Manufacturer" SortExpression="Manufacturer" />
<asp:BoundField DataField="Model" HeaderText="Model" SortExpression="Model" />
<asp:BoundField DataField="Location" HeaderText="Location" SortExpression="Location" />
<asp:TemplateField HeaderText="Total Cost"><ItemTemplate><%# Eval("TotalCostPrice", "{0:C}") %></ItemTemplate><FooterTemplate><asp:Label ID="uxLabel_TotalCostPriceFooterTemplate" runat="server" /></FooterTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Total List Price"><ItemTemplate><%# Eval("TotalListPrice", "{0:C}") %></ItemTemplate><FooterTemplate><asp:Label ID="uxLabel_TotalListPriceFooterTemplate" runat="server" /></FooterTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" TypeName="Fenvolia.cSupport.Web.Common.userControls.AssetViewer" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Assets_Selecting" />
</asp:Panel>
<fw:FenvoliaGridView ID="uxFenvoliaGridView_UpdateItemCounts" runat="server" Visible="false" DataKeyNames="Identifier" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" />
<asp:TemplateField HeaderText="Count"><ItemTemplate><telerik:RadNumericTextBox ID="uxRadNumericTextBox_WorkItemItemsCountItemTemplate" runat="server" Value='<%# Convert.ToDouble(Eval("WorkItemItemCount")) %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="UnitLabel" HeaderText="Unit" />
</Columns>
</fw:FenvoliaGridView>
<asp:Panel ID="uxPanel_SingleView" runat="server">
<asp:Table ID="tlbAssetDetails" runat="server"><asp:TableRow><asp:TableCell><asp:Label ID="lblAssetName" runat="server" Text="Name:" /></asp:TableCell><asp:TableCell><asp:LinkButton ID="txtAssetName" runat="server" /></asp:TableCell><asp:TableCell /><asp:TableCell><asp:Label ID="lblAssetType" runat="server" Text="Type:" /></asp:TableCell><asp:TableCell><asp:TextBox ID="txtAssetType" runat="server" ReadOnly="true" /></asp:TableCell></asp:TableRow></asp:Table>
<asp:PlaceHolder ID="pnlAssetCustomFields" runat="server">
<uc:CustomFields ID="AssetCustomFields" runat="server" />
</asp:PlaceHolder>
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_AssetIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_ContainerType" runat="server" />
<asp:HiddenField ID="uxHiddenField_WorkItemItemCounts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssetIds" runat="server" />
<asp:Button ID="uxButton_Refresh" runat="server" OnClick="uxButton_Refresh_Click" Text="Refresh" style="display:none" />
<asp:TextBox ID="txtCustomerName" runat="server" Visible="false" />
<asp:Label ID="lblcust" runat="server" Text="Customer:" Visible="false" />
