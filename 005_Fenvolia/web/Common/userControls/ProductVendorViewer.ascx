<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ProductVendorViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:UpdatePanel ID="uxUpdatePanel_ProductVendors" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddVendor" runat="server" OnClick="uxLinkButton_AddVendor_Click" Text="Add Vendor" />
<asp:LinkButton ID="uxLinkButton_DeleteProduct" runat="server" OnClick="uxLinkButton_DeleteVendor_Click" Text="Delete Vendor" />
<fw:FenvoliaGridView ID="uxGridView_Vendors" DataSourceID="uxObjectDataSource_Vendors" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowPaging="true" runat="server" OnDataBound="uxGridView_Vendors_DataBound" OnRowDataBound="uxGridView_Vendors_RowDataBound" OnRowUpdating="uxGridView_Vendors_RowUpdating">
<Columns>
<asp:CommandField ShowEditButton="true" />
<asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("VendorTypeString") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_TypeEditItemTemplate" runat="server" Text='<%# Eval("VendorTypeString") %>' /><asp:DropDownList ID="uxDropDownList_TypeEditItemTemplate" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_TypeEditItemTemplate_SelectedIndexChanged"><asp:ListItem Value="0">-- Select a Vendor Type --</asp:ListItem><asp:ListItem Value="2">Company</asp:ListItem><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="8">Support Representative</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Vendor"><ItemTemplate><%# Eval("VendorName") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_NameEditItemTemplate" runat="server" Text='<%# Eval("VendorName") %>' /><asp:DropDownList ID="uxDropDownList_NameEditItemTemplate" runat="server" Visible="false" AppendDataBoundItems="true" DataTextField="DisplayName" DataValueField="Identifier"><asp:ListItem Value="0">-- Select a Vendor --</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Price"><ItemTemplate><%# Eval("Price", "{0:C}") %></ItemTemplate><EditItemTemplate><asp:Label ID="uxLabel_PriceEditItemTemplateCurrency" runat="server" /><asp:Label ID="uxLabel_PriceEditItemTemplate" runat="server" Visible="false" Text='<%# Eval("Price", "{0:C}") %>' /><telerik:RadNumericTextBox ID="uxTextBox_PriceEditItemTemplate" runat="server" Text='<%# Bind("Price") %>' /></EditItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Vendors" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ProductVendorViewer" SelectMethod="uxObjectDataSource_Vendors_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Vendors_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Vendors_Update" runat="server" OnSelected="uxObjectDataSource_Vendors_Selected" OnSelecting="uxObjectDataSource_Vendors_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertCustomerIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertCompanyIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertRepIds" runat="server" />
