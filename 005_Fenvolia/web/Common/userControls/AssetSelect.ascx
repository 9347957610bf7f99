<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.AssetSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_AssetSearch" runat="server" />
<asp:DropDownList ID="uxDropDownList_AssetSearchColumn" runat="server" />
<asp:DropDownList ID="uxDropDownList_AssetSearchType" runat="server" />
<asp:TextBox ID="uxTextBox_AssetSearch" runat="server" />
<asp:Button ID="uxButton_AssetSearch" runat="server" OnClick="uxButton_AssetSearch_Click" Text="Asset Search" />
<asp:Button ID="uxButton_AssetShowAll" runat="server" OnClick="uxButton_AssetShowAll_Click" Text="Asset Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Assets" runat="server" OnDataBound="uxGridView_Assets_DataBound" OnRowDataBound="uxGridView_Assets_RowDataBound" />
<asp:HiddenField ID="uxHiddenField_CustomerId" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerSearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_CompanySearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_InventorySearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_ContainerType" runat="server" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExcludeAssetsWithConfigurationItems" runat="server" />
<asp:HiddenField ID="uxHiddenField_IncludePCAssetTypesOnly" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Assets" runat="server" />
