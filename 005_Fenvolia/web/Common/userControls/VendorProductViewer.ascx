<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.VendorProductViewer" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:ScriptManagerProxy ID="ScriptManagerProxy_VendorProductViewer" runat="server" />
<telerik:RadAjaxManagerProxy ID="RadAjaxManagerProxy_VendorProductViewer" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddProduct" runat="server" OnClick="uxLinkButton_AddProduct_Click" Text="Add Product" />
<asp:LinkButton ID="uxLinkButton_DeleteProduct" runat="server" OnClick="uxLinkButton_DeleteProduct_Click" Text="Delete Product" />
<fw:FenvoliaGridView ID="uxGridView_Products" DataSourceID="uxObjectDataSource_Products" DataKeyNames="Identifier,ProductIdentifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowPaging="true" runat="server" OnDataBound="uxGridView_Products_DataBound" OnRowDataBound="uxGridView_Products_RowDataBound" OnRowUpdating="uxGridView_Products_RowUpdating">
<Columns>
<asp:CommandField ShowEditButton="true" />
<asp:TemplateField HeaderText="Product"><ItemTemplate><%# Eval("ProductName") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_ProductNameEditItemTemplate" runat="server" Text='<%# Eval("ProductName") %>' /><asp:DropDownList ID="uxDropDownList_AssetTypeEditItemTemplate" runat="server" Visible="false" AutoPostBack="true" AppendDataBoundItems="true" DataTextField="Type" DataValueField="Identifier" OnSelectedIndexChanged="uxDropDownList_AssetTypeEditItemTemplate_SelectedIndexChanged" /><asp:DropDownList ID="uxDropDownList_ProductNameEditItemTemplate" runat="server" Visible="false" AppendDataBoundItems="true" DataTextField="Name" DataValueField="Identifier" /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Asset Type"><ItemTemplate><%# Eval("AssetTypeName") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_AssetTypeEditItemTemplate" runat="server" Visible="false" Text='<%# Eval("AssetTypeName") %>' /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Price"><ItemTemplate><%# Eval("Price", "{0:C}") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_PriceEditItemTemplateCurrency" runat="server" /><telerik:RadNumericTextBox ID="uxTextBox_PriceEditItemTemplate" runat="server" Text='<%# Bind("Price") %>' /></EditItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Products" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.VendorProductViewer" SelectMethod="uxObjectDataSource_Products_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Products_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Products_Update" runat="server" OnSelected="uxObjectDataSource_Products_Selected" OnSelecting="uxObjectDataSource_Products_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
