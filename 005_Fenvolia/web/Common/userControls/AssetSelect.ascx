<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.AssetSelect" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_AssetSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_AssetSearchColumn" runat="server"><asp:ListItem Value="asset.NAME" Text="Name" /><asp:ListItem Value="type.TYPE" Text="Type" /><asp:ListItem Value="asset.TAG_NUMBER" Text="Tag Number" /><asp:ListItem Value="asset.SERIAL_NUMBER" Text="Serial Number" /><asp:ListItem Value="asset.MODEL" Text="Model" /><asp:ListItem Value="asset.MFG" Text="Manufacturer" /><asp:ListItem Value="asset.LOCATION" Text="Location" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_AssetSearchType" runat="server"><asp:ListItem Value="0" Text="Contains" /><asp:ListItem Value="1" Text="Starts With" /><asp:ListItem Value="2" Text="Ends With" /><asp:ListItem Value="3" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_AssetSearch" runat="server" />
<asp:Button ID="uxButton_AssetSearch" runat="server" OnClick="uxButton_AssetSearch_Click" Text="Search" />
<asp:Button ID="uxButton_AssetShowAll" runat="server" OnClick="uxButton_AssetShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
</asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Assets" DataSourceID="uxObjectDataSource_Assets" runat="server" OnDataBound="uxGridView_Assets_DataBound" OnRowDataBound="uxGridView_Assets_RowDataBound" DataKeyNames="ID" RowSelectorDataKeyName="ID" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="NAME" HeaderText="Name" SortExpression="NAME" />
<fwc:DataHyperLinkField DataTextField="NAME" HeaderText="Name" SortExpression="NAME" Visible="false" />
<asp:BoundField DataField="TYPE" HeaderText="Type" SortExpression="TYPE" />
<asp:BoundField DataField="IS_INVENTORY_TYPE" HeaderText="Inventory" SortExpression="IS_INVENTORY_TYPE" />
<asp:BoundField DataField="UNIT_COUNT" HeaderText="Count" SortExpression="UNIT_COUNT" DataFormatString="{0:0.00}" />
<asp:BoundField DataField="UNIT_LABEL" HeaderText="Unit" SortExpression="UNIT_LABEL" />
<asp:BoundField DataField="ITEM_COST_PRICE" HeaderText="Item Cost" SortExpression="ITEM_COST_PRICE" DataFormatString="{0:C}" />
<asp:BoundField DataField="ITEM_LIST_PRICE" HeaderText="Item List Price" SortExpression="ITEM_LIST_PRICE" DataFormatString="{0:C}" />
<asp:BoundField DataField="TAG_NUMBER" HeaderText="Tag Number" SortExpression="TAG_NUMBER" />
<asp:BoundField DataField="SERIAL_NUMBER" HeaderText="Serial Number" SortExpression="SERIAL_NUMBER" />
<asp:BoundField DataField="MODEL" HeaderText="Model" SortExpression="MODEL" />
<asp:BoundField DataField="MFG" HeaderText="Manufacturer" SortExpression="MFG" />
<asp:BoundField DataField="LOCATION" HeaderText="Location" SortExpression="LOCATION" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:HiddenField ID="uxHiddenField_CustomerId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerSearch" runat="server" Value="False" />
<asp:HiddenField ID="uxHiddenField_CompanySearch" runat="server" Value="False" />
<asp:HiddenField ID="uxHiddenField_InventorySearch" runat="server" Value="False" />
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_ContainerType" runat="server" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_ExcludeAssetsWithConfigurationItems" runat="server" />
<asp:HiddenField ID="uxHiddenField_IncludePCAssetTypesOnly" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.AssetSelect" SelectMethod="Select" SortParameterName="sortExpression" runat="server">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_AssetSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownList_AssetSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_AssetSearch" PropertyName="Text" />
<asp:ControlParameter Name="customerId" ControlID="uxHiddenField_CustomerId" PropertyName="Value" />
<asp:ControlParameter Name="customerSearch" ControlID="uxHiddenField_CustomerSearch" PropertyName="Value" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
<asp:ControlParameter Name="previousSearch" ControlID="uxHiddenField_LastSearch" PropertyName="Value" />
<asp:ControlParameter Name="containerType" ControlID="uxHiddenField_ContainerType" PropertyName="Value" />
<asp:ControlParameter Name="companyId" ControlID="uxHiddenField_CompanyId" PropertyName="Value" />
<asp:ControlParameter Name="companySearch" ControlID="uxHiddenField_CompanySearch" PropertyName="Value" />
<asp:ControlParameter Name="excludeAssetsWithConfigurationItems" ControlID="uxHiddenField_ExcludeAssetsWithConfigurationItems" PropertyName="Value" />
<asp:ControlParameter Name="includePCAssetTypesOnly" ControlID="uxHiddenField_IncludePCAssetTypesOnly" PropertyName="Value" />
<asp:ControlParameter Name="inventorySearch" ControlID="uxHiddenField_InventorySearch" PropertyName="Value" />
</SelectParameters>
</asp:ObjectDataSource>
